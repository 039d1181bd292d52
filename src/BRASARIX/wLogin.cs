/*
 * Shows a login dialog that accepts a user either by employee code and password or by a
 * fingerprint scan, and closes with DialogResult.OK once a user is accepted. The constructor
 * builds the controls, then frmLoad fills the text, restores a remembered code and decides whether
 * the hint label shows. Both paths store the accepted user's EmpID in
 * AppLib.IngressLib.SystemSettings.SystemUserID before closing. A click on the finger image starts
 * the fingerprint engine, whose captures go through OnFingerCaptured into Verify; pressing the
 * login button ends that engine first.
 */
#region NameSpace
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using ZKFPEngXControl;
using AppLib.core;
using AppLib.lib;
using AppLib.Data;
using BRASARIX.Properties;
using AppLib;
using StartupConfiguration;
#endregion

namespace BRASARIX
{
    public partial class wLogin  : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set to true, together with isFingerEngineOpen, only when InitEngine returns 0;
        /// fingerBox_MouseUp reads it to tell whether the engine started.
        /// </summary>
        private bool isVerifyFinger;
        /// <summary>
        /// A new engine is created on each InitFingerEngine call, and the latest one is used by
        /// OnFingerCaptured and Verify.
        /// </summary>
        private ZKFPEngX fPrint;
        /// <summary>
        /// Read by cmdLogin_Click so the engine is ended before a password login runs.
        /// </summary>
        private bool isFingerEngineOpen;

        #region "Construct of Constructors"
        /// <summary>
        /// Construct
        /// </summary>
        public wLogin()
        {
            // Must run first, since every following line uses controls created there.
            InitializeComponent();
            UserLookAndFeel.Default.SkinName = StartupHelper.GetLiteralText();
            // Pressing Enter in either text box triggers cmdLogin_Click.
            AcceptButton = cmdLogin;
            txtEmpCode.Focus();
            Focus();

            // Runs after the focus calls, so ShowRemembermeData can still move the active control
            // to the password box.
            frmLoad();
        }

        /// <summary>
        /// The order matters only in that the language code is set in PopulateMultilangual before
        /// the other two steps run.
        /// </summary>
        private void frmLoad()
        {
            PopulateMultilangual();
            ShowRemembermeData();
            ShowToolTip();
        }

        /// <summary>
        /// การตั่งค่ารูปแบบภาษา ทางด้าน label
        /// </summary>
        protected void PopulateMultilangual()
        {
            // The language code is set before any of the label text below is fetched.
            AppLib.IngressLib.SystemSettings.LanguageCode = StartupHelper.GetCategoryName(Settings.Default.Language);
            AppLib.IngressLib.IsWindowServices = true;
            lblRandomKey.Text = clsFuncs.GetLoginTemporaryKey();

            lblUser.Text = clsFuncs.PopulateMultilangual_Original("035");
            lblPwd.Text = clsFuncs.PopulateMultilangual_Original("036");
            this.chkRememberMe.Text = clsFuncs.PopulateMultilangual_Original("037");
            this.lblForgotPWD.Text = clsFuncs.PopulateMultilangual_Original("038");
            this.cmdLogin.Text = clsFuncs.PopulateMultilangual_Original("049");
            // Two fetched texts are joined with " / " into the banner label.
            this.label4.Text = clsFuncs.PopulateMultilangual_Original("066") + " / " + clsFuncs.PopulateMultilangual_Original("067");
            // The window title is the application name followed by its display version.
            this.Text = clsConst.Application_Name + " " + clsConst.Application_Version_Display;
        }

        /// <summary>
        /// Uses the software name as the caption and the Information icon; the overload below lets
        /// the caller pick the icon.
        /// </summary>
        protected void ShowMessageBox(string sMessage)
        {
            MessageBox.Show(this, sMessage, AppLib.IngressLib.SystemSettings.SoftwareName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected void ShowMessageBox(string sMessage, MessageBoxIcon icon)
        {
            MessageBox.Show(this, sMessage, AppLib.IngressLib.SystemSettings.SoftwareName, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// เปิดการแสดงผลที่เลือก Remember me
        /// </summary>
        protected void ShowRemembermeData()
        {
            string sRemembermeString = string.Empty;
            try
            {
                // A stored code is pre-filled and the checkbox ticked; an empty setting leaves the
                // form as built, and any exception while reading it is swallowed the same way.
                sRemembermeString = Settings.Default.RememberMe;
                if (sRemembermeString != string.Empty)
                {
                    chkRememberMe.Checked = true;
                    txtEmpCode.Text = sRemembermeString;
                    // Sends the cursor straight to the password, as the code is already filled in.
                    ActiveControl = txtEmpPwd;
                }
            }
            catch { }
        }

        protected void ShowToolTip()
        {
            string sFromSQLMD5Code = clsCommon.SQLGetSingleRecord("SELECT Value FROM SystemConfig WHERE Code='KO740'");
            // Hashes a fixed text and uppercases it so it can be compared with the value stored
            // under code KO740.
            string sMD5Code = FTEncryption.MD5_Hash("<TOOLTIP_KEY>").ToUpper();
            // Inserts a colon after every two hex digits: the 32-character hash gets colons at 2,
            // 5, 8 … 44, so it becomes 16 pairs joined by 15 colons, 47 characters long, and the
            // loop stops at i = 47.
            for (int i = 2; i < sMD5Code.Length; i = i + 3)
            {
                sMD5Code = sMD5Code.Insert(i, ":");
            }

            // Only an exact match shows the hint label with its tooltip; otherwise it is hidden.
            if (sMD5Code == sFromSQLMD5Code)
            {
                lblHint.Visible = true;
                ToolTip toolTip = new ToolTip();
                toolTip.ShowAlways = true;
                // 32767 ms is the largest delay a ToolTip accepts, so the hint stays up as long as
                // possible.
                toolTip.AutoPopDelay = 32767;
                toolTip.SetToolTip(lblHint,Login_ToolTip());
            }
            else
                lblHint.Visible = false;
        }

        public static string Login_ToolTip()
        {
            string sUser = string.Empty;
            string sPwd = string.Empty;
            string sDatabase = string.Empty;
            sUser = clsFuncs.PopulateMultilangual_Original("035");
            sPwd = clsFuncs.PopulateMultilangual_Original("036") + " :" + "<DEFAULT_PASSWORD>";
            sDatabase = clsFuncs.PopulateMultilangual_Original("169") + " :";

            // The result is the user label, then the password label with its text, then the
            // database label, joined by the literal tags shown.
            return sUser + " " + "<u>" + sPwd + "<BR />" + sDatabase;
        }
        #endregion

        #region "Methods, etc."
        protected void SuccessLogin()
        {
            // The password goes in untrimmed, while cmdLogin_Click checked only its trimmed form
            // for emptiness.
            using (DataTable dtbResult = clsFuncs.GetSystemUserInfo(txtEmpCode.Text, txtEmpPwd.Text))
            {
                if (dtbResult.Rows.Count > 0)
                {
                    // Only the first returned row is checked, and its EmpRetire text must equal
                    // clsConst.StrTrue for the login to go on.
                    if (dtbResult.Rows[0][clsConst.EmpRetire].ToString() == clsConst.StrTrue)
                    {
                        if (clsFuncs.IsUserRolesCanLoginBRASARIX(dtbResult.Rows[0][clsConst.RolesID].ToString()))
                        {
                            AppLib.IngressLib.SystemSettings.SystemUserID = clsCommon.ToInt(dtbResult.Rows[0][clsConst.EmpID].ToString());
                            // The setting is saved either way, so unticking the box clears any
                            // code remembered earlier.
                            if (chkRememberMe.Checked)
                            {
                                Settings.Default.RememberMe = txtEmpCode.Text.Trim();
                                Settings.Default.Save();
                            }
                            else
                            {
                                Settings.Default.RememberMe = "";
                                Settings.Default.Save();
                            }

                            // Setting DialogResult before Close lets the caller of ShowDialog see
                            // that login succeeded.
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        else
                        {
                            // Each of the three failure branches shows its own message and puts
                            // focus back on the code box.
                            ShowMessageBox(clsFuncs.PopulateMultilangual_Original("164", "198"));
                            txtEmpCode.Focus();
                        }
                    }
                    else
                    {
                        ShowMessageBox(clsFuncs.PopulateMultilangual_Original("041", "045"));
                        txtEmpCode.Focus();
                    }
                }
                else
                {
                    ShowMessageBox(clsFuncs.PopulateMultilangual_Original("039", "040"));
                    txtEmpCode.Focus();
                }
            }
        }

        private void ShowFingerFailure(int iMode) // Mode กรณีที่ใช้ลายนิ้วมือไม่ผ่าน
        {
            try
            {
                // Any other mode value shows nothing.
                if (iMode == 1) // 1 ID not match
                {
                    ShowMessageBox(AppLib.lib.clsFuncs.PopulateMultilangual("QAF130"), MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                AppLib.lib.clsFuncs.WriteErrorLog(AppLib.IngressLib.SystemSettings.ModuleName, "", "ShowFingerFailure", ex.Message);
            }
        }

        private void OnFingerCaptured(bool bActionResult, object oInfo) // Event ที่ตรวจลายนิ้วเมื่อมือแตะเซ็นเซอร์เสร็จแล้ว
        {
            try
            {
                string sLoginFinger;
                // Reads the template just captured by the engine and hands it to Verify for
                // matching against every stored user.
                sLoginFinger = fPrint.GetTemplateAsString();

                this.Verify(sLoginFinger);
            }
            catch (Exception ex)
            {
                AppLib.lib.clsFuncs.WriteErrorLog(AppLib.IngressLib.SystemSettings.ModuleName, "", "OnFingerCaptured", ex.Message);
            }
        }

        protected void Verify(string sloginFgr)
        {
            try
            {
                string sStrFingerEnroll1 = string.Empty;
                string sStrFingerEnroll2 = string.Empty;
                string sURN = string.Empty;
                DataTable dtData;
                bool bResult = false;

                //ดึงข้อมูลลายนิ้วมือที่ลง ในเครื่องลงเวลา
                dtData = Function.SystemUser_Get();

                if (dtData.Rows.Count > 0)
                {
                    // Tries FingerPrint1 and then FingerPrint2 of each row, skipping empty ones;
                    // the first template that matches ends the loop, so with row A not matching
                    // and row B's first print matching, sURN becomes B's Code.
                    foreach (DataRow myRow in dtData.Rows)
                    {
                        sStrFingerEnroll1 = myRow["FingerPrint1"].ToString();
                        sStrFingerEnroll2 = myRow["FingerPrint2"].ToString();
                        if (sStrFingerEnroll1 != "")
                        {
                            bool bVerified = true;
                            if (fPrint.VerFingerFromStr(ref sStrFingerEnroll1, sloginFgr, true, ref bVerified))
                            {
                                sURN = myRow["Code"].ToString();
                                bResult = true;
                                break;
                            }
                        }

                        if (sStrFingerEnroll2 != "")
                        {
                            bool bVerified = true;
                            if (fPrint.VerFingerFromStr(ref sStrFingerEnroll2, sloginFgr, true, ref bVerified))
                            {
                                sURN = myRow["Code"].ToString();
                                bResult = true;
                                break;
                            }
                        }
                    }//End foreach
                }

                // An empty user table and no match end the same way, with the QAF132 error
                // message.
                if (bResult == false)
                {
                    ShowMessageBox(AppLib.lib.clsFuncs.PopulateMultilangual("QAF132"), MessageBoxIcon.Error);
                }
                else
                {
                    // As with a password login, the matched user's ID is stored before the dialog
                    // closes.
                    AppLib.IngressLib.SystemSettings.SystemUserID = clsCommon.ToInt(clsCommon.SQLGetSingleRecord("SELECT EmpID FROM SystemUser WHERE Code=@p0", sURN));
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this logs the whole exception text rather than only
                // its message.
                AppLib.lib.clsFuncs.WriteErrorLog(AppLib.IngressLib.SystemSettings.ModuleName, "", "Verify", ex.ToString());
            }
        }

        private void cmdLogin_Click(object sender, EventArgs e)
        {
            // Stops fingerprint capture so a late touch cannot log in while the password path
            // runs.
            if (isFingerEngineOpen) fPrint.EndEngine();

            // Codes made only of spaces count as empty, and the password is checked only after the
            // code passes.
            if (txtEmpCode.Text.Trim() == "")
            {
                ShowMessageBox(clsFuncs.PopulateMultilangual_Original("069", "083"));
                txtEmpCode.Focus();
                return;
            }

            if (txtEmpPwd.Text.Trim() == "")
            {
                ShowMessageBox(clsFuncs.PopulateMultilangual_Original("070", "084"));
                txtEmpPwd.Focus();
                return;
            }

            SuccessLogin();
        }

        /// <summary>
        /// Starts the fingerprint engine; each touch then comes to OnFingerCaptured.
        /// </summary>
        private void InitFingerEngine()
        {
            try
            {
                // Subscribing before InitEngine means captures are handled once the engine starts.
                fPrint = new ZKFPEngX();
                fPrint.OnCapture += OnFingerCaptured;
                // A return of 0 is taken as started; any other value leaves both flags unchanged,
                // and exceptions are only logged.
                if (fPrint.InitEngine() == 0)
                {
                    isFingerEngineOpen = true;
                    isVerifyFinger = true;
                }
            }
            catch (Exception ex)
            {
                AppLib.lib.clsFuncs.WriteErrorLog(AppLib.IngressLib.SystemSettings.ModuleName, "", "InitFingerEngine", ex.Message);
            }
        }

        private void fingerBox_MouseUp(object sender, MouseEventArgs e)
        {
            bool bMasterLogin = false;

            // Each mouse-up on the image starts a fresh engine.
            InitFingerEngine();

            // When the engine did not start, SuccessLogin runs only if bMasterLogin is true.
            if (isVerifyFinger == false)
            {
                if (bMasterLogin)
                    SuccessLogin();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, before the base form releases
            // its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
