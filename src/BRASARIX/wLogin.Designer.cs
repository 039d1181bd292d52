namespace BRASARIX
{
    partial class wLogin
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picLogin;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblPwd;
        private System.Windows.Forms.TextBox txtEmpCode;
        private System.Windows.Forms.TextBox txtEmpPwd;
        private System.Windows.Forms.Button cmdLogin;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.CheckBox chkRememberMe;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.PictureBox fingerBox;
        private System.Windows.Forms.Label lblForgotPWD;
        private System.Windows.Forms.Label lblHeaderBar;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblRandomKey;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(wLogin));
            this.picLogin = new System.Windows.Forms.PictureBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtEmpCode = new System.Windows.Forms.TextBox();
            this.txtEmpPwd = new System.Windows.Forms.TextBox();
            this.cmdLogin = new System.Windows.Forms.Button();
            this.lblHint = new System.Windows.Forms.Label();
            this.chkRememberMe = new System.Windows.Forms.CheckBox();
            this.lblLine = new System.Windows.Forms.Label();
            this.fingerBox = new System.Windows.Forms.PictureBox();
            this.lblForgotPWD = new System.Windows.Forms.Label();
            this.lblHeaderBar = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblRandomKey = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fingerBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLogin
            // 
            this.picLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picLogin.Image = global::BRASARIX.Properties.Resources.login;
            this.picLogin.Location = new System.Drawing.Point(0, -1);
            this.picLogin.Name = "picLogin";
            this.picLogin.Size = new System.Drawing.Size(507, 215);
            this.picLogin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogin.TabIndex = 0;
            this.picLogin.TabStop = false;
            // 
            // lblUser
            // 
            this.lblUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(3, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(75, 27);
            this.lblUser.TabIndex = 1;
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPwd
            // 
            this.lblPwd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPwd.AutoSize = true;
            this.lblPwd.Location = new System.Drawing.Point(3, 27);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(75, 34);
            this.lblPwd.TabIndex = 2;
            this.lblPwd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtEmpCode
            // 
            this.txtEmpCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmpCode.Location = new System.Drawing.Point(84, 3);
            this.txtEmpCode.Name = "txtEmpCode";
            this.txtEmpCode.Size = new System.Drawing.Size(185, 21);
            this.txtEmpCode.TabIndex = 1;
            // 
            // txtEmpPwd
            // 
            this.txtEmpPwd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmpPwd.Location = new System.Drawing.Point(84, 30);
            this.txtEmpPwd.Name = "txtEmpPwd";
            this.txtEmpPwd.PasswordChar = '*';
            this.txtEmpPwd.Size = new System.Drawing.Size(185, 21);
            this.txtEmpPwd.TabIndex = 2;
            // 
            // cmdLogin
            // 
            this.cmdLogin.Location = new System.Drawing.Point(194, 383);
            this.cmdLogin.Name = "cmdLogin";
            this.cmdLogin.Size = new System.Drawing.Size(90, 23);
            this.cmdLogin.TabIndex = 4;
            this.cmdLogin.UseVisualStyleBackColor = true;
            this.cmdLogin.Click += new System.EventHandler(this.cmdLogin_Click);
            // 
            // lblHint
            // 
            this.lblHint.AutoSize = true;
            this.lblHint.Location = new System.Drawing.Point(286, 387);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(20, 13);
            this.lblHint.TabIndex = 7;
            this.lblHint.Text = "?";
            this.lblHint.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkRememberMe
            // 
            this.chkRememberMe.AutoSize = true;
            this.chkRememberMe.Location = new System.Drawing.Point(99, 360);
            this.chkRememberMe.Name = "chkRememberMe";
            this.chkRememberMe.Size = new System.Drawing.Size(145, 17);
            this.chkRememberMe.TabIndex = 3;
            this.chkRememberMe.UseVisualStyleBackColor = true;
            // 
            // lblLine
            // 
            this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLine.Location = new System.Drawing.Point(329, 279);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(2, 160);
            this.lblLine.TabIndex = 9;
            // 
            // fingerBox
            // 
            this.fingerBox.Image = global::BRASARIX.Properties.Resources.opt_ofislogin;
            this.fingerBox.Location = new System.Drawing.Point(377, 279);
            this.fingerBox.Name = "fingerBox";
            this.fingerBox.Size = new System.Drawing.Size(101, 131);
            this.fingerBox.TabIndex = 10;
            this.fingerBox.TabStop = false;
            this.fingerBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fingerBox_MouseUp);
            // 
            // lblForgotPWD
            // 
            this.lblForgotPWD.Location = new System.Drawing.Point(350, 412);
            this.lblForgotPWD.Name = "lblForgotPWD";
            this.lblForgotPWD.Size = new System.Drawing.Size(150, 35);
            this.lblForgotPWD.TabIndex = 11;
            this.lblForgotPWD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHeaderBar
            // 
            this.lblHeaderBar.BackColor = System.Drawing.Color.Gray;
            this.lblHeaderBar.ForeColor = System.Drawing.Color.White;
            this.lblHeaderBar.Location = new System.Drawing.Point(0, 214);
            this.lblHeaderBar.Name = "lblHeaderBar";
            this.lblHeaderBar.Size = new System.Drawing.Size(507, 55);
            this.lblHeaderBar.TabIndex = 12;
            this.lblHeaderBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Gray;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(55, 222);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(393, 38);
            this.label4.TabIndex = 13;
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.Controls.Add(this.lblUser, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPwd, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtEmpCode, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtEmpPwd, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(14, 293);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(272, 61);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblRandomKey
            // 
            this.lblRandomKey.AutoSize = true;
            this.lblRandomKey.Font = new System.Drawing.Font(DevExpress.Utils.AppearanceObject.DefaultFont.FontFamily, 6.5F);
            this.lblRandomKey.ForeColor = System.Drawing.Color.Gray;
            this.lblRandomKey.Location = new System.Drawing.Point(4, 429);
            this.lblRandomKey.Name = "lblRandomKey";
            this.lblRandomKey.Size = new System.Drawing.Size(30, 11);
            this.lblRandomKey.TabIndex = 15;
            // 
            // wLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 446);
            this.Controls.Add(this.lblRandomKey);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblHeaderBar);
            this.Controls.Add(this.lblForgotPWD);
            this.Controls.Add(this.fingerBox);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.chkRememberMe);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.cmdLogin);
            this.Controls.Add(this.picLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fingerBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
