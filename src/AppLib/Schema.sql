-- The database of the suite (clsConst.Application_DBName) for MariaDB / MySQL, with the texts of the
-- login screen. Load it with: mysql < Schema.sql
CREATE DATABASE IF NOT EXISTS Sql045;
USE Sql045;

CREATE TABLE IF NOT EXISTS SystemConfig (
  Code VARCHAR(20) NOT NULL PRIMARY KEY,
  Value VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS SystemRoles (
  RolesID INT NOT NULL PRIMARY KEY,
  RolesName VARCHAR(50) NOT NULL,
  CanLoginBRASARIX BOOLEAN NOT NULL DEFAULT FALSE
);

-- EmpRetire: an account may log in only while it is TRUE (clsConst.StrTrue).
CREATE TABLE IF NOT EXISTS SystemUser (
  EmpID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(20) NOT NULL UNIQUE,
  Password VARCHAR(100) NOT NULL,
  EmpRetire BOOLEAN NOT NULL DEFAULT TRUE,
  RolesID INT NOT NULL,
  FingerPrint1 TEXT NULL,
  FingerPrint2 TEXT NULL,
  FOREIGN KEY (RolesID) REFERENCES SystemRoles (RolesID)
);

-- Language is the name that StartupHelper.GetCategoryName gives for the Language setting
-- (0 by default: CashAdvance).
CREATE TABLE IF NOT EXISTS Multilangual (
  Code VARCHAR(20) NOT NULL,
  Language VARCHAR(50) NOT NULL,
  Caption VARCHAR(255) NOT NULL,
  PRIMARY KEY (Code, Language)
);

REPLACE INTO Multilangual (Code, Language, Caption) VALUES
('035', 'CashAdvance', 'Employee code'),
('036', 'CashAdvance', 'Password'),
('037', 'CashAdvance', 'Remember me'),
('038', 'CashAdvance', 'Forgot your password? Ask the system administrator.'),
('039', 'CashAdvance', 'The employee code or the password is wrong.'),
('040', 'CashAdvance', 'Please check them and try again.'),
('041', 'CashAdvance', 'This account is not active.'),
('045', 'CashAdvance', 'Please ask the system administrator.'),
('049', 'CashAdvance', 'Log in'),
('066', 'CashAdvance', 'Log in with your employee code'),
('067', 'CashAdvance', 'or touch the fingerprint image'),
('069', 'CashAdvance', 'The employee code is empty.'),
('070', 'CashAdvance', 'The password is empty.'),
('083', 'CashAdvance', 'Please type your employee code.'),
('084', 'CashAdvance', 'Please type your password.'),
('164', 'CashAdvance', 'Your role may not log in to this program.'),
('169', 'CashAdvance', 'Database'),
('198', 'CashAdvance', 'Please ask the system administrator for access.'),
('QAF130', 'CashAdvance', 'The fingerprint does not match this employee.'),
('QAF132', 'CashAdvance', 'No employee has this fingerprint.');
