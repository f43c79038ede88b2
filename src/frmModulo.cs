using System;
using System.Windows.Forms;

namespace TalmeLio
{
    /// <summary>
    /// Edits one module's listening port and enable flag (and optionally a heartbeat flag),
    /// addressed by setting name. StartService reads them at the next Start.
    /// </summary>
    public partial class frmModulo : Form
    {
        private readonly string portSetting;
        private readonly string enableSetting;
        private readonly string heartBeatSetting;

        public frmModulo(string title, string portSetting, string enableSetting, string heartBeatSetting = null)
        {
            InitializeComponent();
            this.portSetting = portSetting;
            this.enableSetting = enableSetting;
            this.heartBeatSetting = heartBeatSetting;
            Text = title;
            chkHeartBeat.Visible = heartBeatSetting != null;
        }

        private void frmModulo_Load(object sender, EventArgs e)
        {
            var s = Properties.Settings.Default;
            nudPort.Value = Convert.ToDecimal(s[portSetting]);
            chkEnabled.Checked = (bool)s[enableSetting];
            if (heartBeatSetting != null) chkHeartBeat.Checked = (bool)s[heartBeatSetting];
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            var s = Properties.Settings.Default;
            s[portSetting] = (int)nudPort.Value;
            s[enableSetting] = chkEnabled.Checked;
            if (heartBeatSetting != null) s[heartBeatSetting] = chkHeartBeat.Checked;
            s.Save();
            Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
