namespace TalmeLio
{
    // One module settings window per menu entry; each only names its settings.
    public class frmGV100 : frmModulo { public frmGV100() : base("GV100", "GV100", "bGV100") { } }
    public class frmGV200 : frmModulo { public frmGV200() : base("GV200", "GV200", "bGV200") { } }
    public class frmGV300 : frmModulo { public frmGV300() : base("GV300", "GV300", "bGV300") { } }
    public class frmGV500 : frmModulo { public frmGV500() : base("GV500", "GV500", "bGV500") { } }
    public class frmGL200 : frmModulo { public frmGL200() : base("GL200", "GL200", "bGL200") { } }
    public class frmARXX : frmModulo { public frmARXX() : base("ARXX", "ARXX", "bARXX") { } }
    public class frmATPlus : frmModulo { public frmATPlus() : base("ATPlus", "ATPlus", "bATPlus") { } }
    public class frmTT8850 : frmModulo { public frmTT8850() : base("TT8850", "TT8850", "bTT8850") { } }
    public class frmSP4603 : frmModulo { public frmSP4603() : base("SP4603", "SP4603", "bSP4603") { } }
    public class frmSP7200 : frmModulo { public frmSP7200() : base("ST7200", "ST7200", "bST7200") { } }
    public class frmECO4 : frmModulo { public frmECO4() : base("ECO4", "ECO4", "bEco4") { } }
    public class frmCB303F : frmModulo { public frmCB303F() : base("CB303F", "CB303F", "bCB303F", "bCB303FHeartBeat") { } }
}
