using System;
using System.Reflection;
using System.Windows.Forms;

namespace TalmeLio
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            lblName.Text = name.Name;
            lblVersion.Text = "Versión " + name.Version;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
