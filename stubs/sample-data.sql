-- Sample data for trying and testing the program, not part of the product: the database login
-- that the server stand-in hands on, two roles and one account (code admin, password admin).
-- Load it after src/AppLib/Schema.sql.
CREATE USER IF NOT EXISTS 'ingress'@'localhost' IDENTIFIED BY 'ingress';
GRANT ALL PRIVILEGES ON Sql045.* TO 'ingress'@'localhost';
USE Sql045;
INSERT IGNORE INTO SystemRoles (RolesID, RolesName, CanLoginBRASARIX) VALUES
(1, 'Administrator', TRUE),
(2, 'Viewer', FALSE);
INSERT IGNORE INTO SystemUser (EmpID, Code, Password, EmpRetire, RolesID, FingerPrint1, FingerPrint2) VALUES
(1, 'admin', 'admin', TRUE, 1, 'admin-left-thumb', 'admin-right-thumb');
