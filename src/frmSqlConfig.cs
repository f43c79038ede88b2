using System;
using System.Windows.Forms;

namespace TalmeLio
{
    public partial class frmSqlConfig : Form
    {
        public frmSqlConfig()
        {
            InitializeComponent();
        }

        private void frmSqlConfig_Load(object sender, EventArgs e)
        {
            var s = Properties.Settings.Default;
            txtServer.Text = s.DBServer;
            txtDatabase.Text = s.DBName;
            txtUser.Text = s.DBUser;
            txtPassword.Text = s.DBPassword;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // The main window builds its connection string from these at its next start.
            var s = Properties.Settings.Default;
            s.DBServer = txtServer.Text;
            s.DBName = txtDatabase.Text;
            s.DBUser = txtUser.Text;
            s.DBPassword = txtPassword.Text;
            s.Save();
            Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
