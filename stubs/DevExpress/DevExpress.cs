// Stand-in for the DevExpress WinForms library, a commercial library that no registry here serves.
// It holds only the members that the login program calls, on plain Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new XtraFormIconOptions(this);
        }

        public XtraFormIconOptions IconOptions { get; }
    }

    public class XtraFormIconOptions
    {
        private readonly Form form;

        public XtraFormIconOptions(Form form)
        {
            this.form = form;
        }

        public Icon Icon
        {
            get { return form.Icon; }
            set { form.Icon = value; }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; set; } = "";
    }
}

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public static Font DefaultFont { get; set; } = Control.DefaultFont;
    }
}
