/*
 * Hosts a small GPS-oriented forms program: Main builds a b4p, and its constructor records the
 * install directory, a device-or-desktop flag and text formats, runs initialize, _globals and
 * _app_start in that order, then enters the message loop on shownForm. Fields hold the named
 * forms, controls and library objects, and program variables kept as strings or as object-typed
 * arrays. Each sub wraps its body in try/catch, returns an empty string and hands failures to
 * ShowError. ShowError pauses the running timers in htControls while it asks whether to go on.
 * CloseProgram walks htControls and htStreams to close and dispose everything.
 */
namespace Telnorel {
using System;
using System.Collections;
using System.Drawing;
using Telnorel.EnhancedControls;
public partial class b4p {
	public System.Collections.CaseInsensitiveComparer caseNotCompare;
	public System.Collections.Comparer caseCompare;
	public CCompareNumbers numbersCompare;
	/// <summary>
	/// Built in the constructor with this instance, before initialize runs; the subs below use it
	/// for bitmaps, substrings and launching programs.
	/// </summary>
	private Other Other;
	/// <summary>
	/// Set in the constructor to month/day/year and 24-hour hour:minute patterns.
	/// </summary>
	public String dateFormat;
	public String timeFormat;
	/// <summary>
	/// Folder of the running assembly, with any URI prefix removed by the constructor.
	/// </summary>
	public String b4pdir;
	/// <summary>
	/// Every parse and format in this class passes this culture, so numbers use '.' as the decimal
	/// point whatever the device's regional settings are.
	/// </summary>
	public System.Globalization.CultureInfo cul = System.Globalization.CultureInfo.InvariantCulture;
	String[] var_args;
	/// <summary>
	/// Platform flag held as the text "true" or "false" rather than a bool; subs such as
	/// _mnusketchpad_click compare it against "true".
	/// </summary>
	String cPPC;
	/// <summary>
	/// The thread that ran the constructor, which is also the thread that then runs the message
	/// loop.
	/// </summary>
	public System.Threading.Thread tdRunning;
	public System.Exception lastError;
	/// <summary>
	/// All work, including the message loop, happens inside the constructor, so Main returns only
	/// after the shown form closes or loading fails.
	/// </summary>
	private static void Main(String[] args) {
		new b4p(args);
	}
	public Telnorel.EnhancedControls.CEnhancedForm mainForm = null;
	public Telnorel.EnhancedControls.CEnhancedForm shownForm = null;
	public System.Drawing.Color transColor = System.Drawing.Color.Violet;
	public System.Drawing.SolidBrush foreBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Violet);
	public Telnorel.EnhancedControls.CEnhancedObject CEnhancedObject = null;
	/// <summary>
	/// Set by CloseProgram or by answering No in ShowError; once it is true, ShowError returns at
	/// once without a dialog.
	/// </summary>
	public bool quitFlag = false;
	public System.Collections.Hashtable htSubs = new System.Collections.Hashtable();
	/// <summary>
	/// Maps control names to control objects; AddRuntimeEvent looks entries up by name, and
	/// ShowError and CloseProgram iterate over all values.
	/// </summary>
	public System.Collections.Hashtable htControls = new System.Collections.Hashtable();
	public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
	public String sender = "";
	/// <summary>
	/// CloseProgram casts every value here to IStream, so any object stored in this table must
	/// implement it or teardown throws.
	/// </summary>
	public System.Collections.Hashtable htStreams = new System.Collections.Hashtable();
	String[] localVars = null;
	Random rnd = new Random();
	Telnorel.EnhancedControls.CEnhancedForm _frmhelp = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txthelp = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmscancomports = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _labcomports = null;
	System.Collections.ArrayList _al1 = null;
	Telnorel.EnhancedControls.CEnhancedListBox _lbcom = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmworldmap = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton101 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labw = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuworldupdate = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmconverter = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton104 = null;
	Telnorel.EnhancedControls.CEnhancedButton _buttconvdata = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbdatum = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labconvcoords = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtdatum = null;
	Telnorel.EnhancedControls.CEnhancedTable _tbldatum = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labcrcoords = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmmoon = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _labmoon = null;
	System.Collections.ArrayList _ilphase = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnunewfullmoon = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnumoonnoon = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnumoonmidnight = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmgoogleearth = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton103 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttgooopen = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label123 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttgoolocate = null;
	System.Windows.Forms.OpenFileDialog _opendialog1 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttgoolaunch = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label122 = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbgoostyle = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbgoozoom = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbgoobrowser = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label120 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label119 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label121 = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmgpsraw = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton99 = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmweather = null;
	Telnorel.EnhancedControls.CEnhancedPanel _panwealoc = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imgbuttlastweather = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton109 = null;
	Telnorel.EnhancedControls.CEnhancedTable _tblwea = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttweaselect = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttweatext = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttweaupdate = null;
	Telnorel.EnhancedControls.CEnhancedButton _buttweadelete = null;
	Telnorel.EnhancedControls.CEnhancedButton _buttweaadd = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtaddloc = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtaddcode = null;
	Telnorel.EnhancedControls.CEnhancedButton _buttweadone = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbweather = null;
	Telnorel.EnhancedControls.CEnhancedButton _buttweawunderground = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtweadata = null;
	Telnorel.EnhancedControls.CEnhancedImage _image11 = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txthowto = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtwealocation = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label128 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labcode = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labloc = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmcompass = null;
	System.Collections.ArrayList _ilblue = null;
	System.Collections.ArrayList _ilgreen = null;
	/// <summary>
	/// _drawcounter indexes this list by a single decimal digit, so it needs at least ten entries,
	/// for 0 through 9; each entry goes through Other.GetBitmapFromString.
	/// </summary>
	System.Collections.ArrayList _ilorange = null;
	System.Collections.ArrayList _imagelist1 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttcompsun = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttcompmoon = null;
	Telnorel.EnhancedControls.CEnhancedTimer _timer5 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuunits = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnumetric = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuimperial = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmwaypoint = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton106 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labtrack = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labmark = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label138 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttwptstop = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttwptpause = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttwptactivate = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbwptinterval = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label113 = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtwptname = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbwptname = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label112 = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmlightning = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imgbuttres = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imgbutttime = null;
	Telnorel.EnhancedControls.CEnhancedTimer _timerlightning = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton105 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttlightstop = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttlightstart = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmfiles = null;
	Telnorel.EnhancedControls.CEnhancedLabel _labfile = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label163 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label162 = null;
	System.Windows.Forms.SaveFileDialog _dlgsave = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton107 = null;
	System.Collections.ArrayList _aldirs = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttcombine = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttfiledelete = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttviewgoo = null;
	System.Collections.ArrayList _alfiles = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttviewge = null;
	Telnorel.EnhancedControls.CEnhancedListBox _lstfiles = null;
	Telnorel.EnhancedControls.CEnhancedListBox _lstdirs = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmabout = null;
	Telnorel.EnhancedControls.CEnhancedLabel _lababout = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmsavegoogle = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton108 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttgoomanage = null;
	Telnorel.EnhancedControls.CEnhancedButton _buttdescclear = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttgoosave = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtgooname = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtphoto = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txttitle = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtdescription = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbgoocom = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label91 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label161 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label160 = null;
	Telnorel.EnhancedControls.CEnhancedCheckBox _chkaddnamedate = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label92 = null;
	Telnorel.EnhancedControls.CEnhancedCheckBox _chkfiles = null;
	Telnorel.EnhancedControls.CEnhancedCheckBox _chkset = null;
	Telnorel.EnhancedControls.CEnhancedForm _frmgps = null;
	Telnorel.EnhancedControls.CEnhancedPanel _pansetting = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imagebutton110 = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtzt = null;
	Telnorel.EnhancedControls.CEnhancedButton _butthelp = null;
	Telnorel.EnhancedControls.CEnhancedTimer _timerreg = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtgpsraw = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttweather = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttcompass = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttsetting = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttsearchgpsport = null;
	Telnorel.EnhancedControls.CEnhancedTimer _timer2 = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttwaypoint = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _imgsat = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttorigin = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttsavekml = null;
	Telnorel.EnhancedControls.CEnhancedImageButton _buttopengps = null;
	Telnorel.EnhancedControls.CEnhancedTimer _timer1 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label73 = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbgpsport = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbgpsrate = null;
	Telnorel.EnhancedControls.CEnhancedCombo _cmbsv = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtauthor = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtdocument = null;
	Telnorel.EnhancedControls.CEnhancedTextBox _txtserver = null;
	Telnorel.EnhancedControls.CEnhancedCheckBox _chktokyo = null;
	Telnorel.EnhancedControls.CEnhancedCheckBox _chkampm = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label114 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label136 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label124 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label158 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label159 = null;
	Telnorel.EnhancedControls.CEnhancedLabel _label75 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnufile = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuabout = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuregister = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuupdate = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusep1 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnugpssetting = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuscancom = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusep2 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuraw = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnudecoded = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusep3 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnubacklight = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusep4 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuminimize = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuexit = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuactions = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusketchpad = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnucalc = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuconverter = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusetsystemdatetime = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusep5 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnucompass = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuorigin = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuwaypoint = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnugoogle = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuworld = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusep6 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuopenge = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnusep7 = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnuweather = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnumoon = null;
	Telnorel.EnhancedControls.CEnhancedMenu _mnulightning = null;
	BinaryFile.BinaryFile _bin = null;
	Regex.Regex _regex1 = null;
	Registry.Registry _reg = null;
	HTTP.WebResponse _response = null;
	ListView.Listview _lv1 = null;
	DecodeGPS.Converter _converter = null;
	NotifyIconNS.NotifyIcon _ni = null;
	Serial.Serial _serial1 = null;
	System.Hardware _hard = null;
	DecodeGPS.GPS _gps = null;
	ListView.Listview _lv3 = null;
	ControlsExDevice.InputBox _input = null;
	Regex.Match _match1 = null;
	SysTime.SysTime _systime = null;
	dzHW.dzHW _dz = null;
	HTTP.WebRequest _request = null;
	Bitwise.Bitwise _bit = null;
	/// <summary>
	/// Declared as object, so each one receives its array in _globals, and code that reads an
	/// element must cast it to the matching array type first.
	/// </summary>
	object var_subkeys;
	object var_values;
	object var_words;
	object var_utm;
	object var_binary;
	object var_posfix;
	object var_browserlist;
	object var_data;
	object var_zti;
	/// <summary>
	/// Program variables are strings even when they hold numbers (var_pi in _globals, for example),
	/// and are parsed with cul where arithmetic is needed.
	/// </summary>
	String var_sl = "";
	String var_s_tran = "";
	String var_last_lon = "";
	String var_l_sun = "";
	String var_lightning = "";
	String var_gl = "";
	String var_gpson = "";
	String var_pfile = "";
	String var_wdist = "";
	String var_pnpid = "";
	String var_regkey = "";
	String var_file_lon = "";
	String var_gb = "";
	String var_m_rise = "";
	String var_curfile = "";
	String var_honyaku = "";
	String var_ogn_distance = "";
	String var_backlight = "";
	String var_m_tran = "";
	String var_hdopval = "";
	String var_geo_lon = "";
	String var_lra = "";
	String var_sv = "";
	String var_b_sun = "";
	String var_lrt = "";
	String var_author = "";
	String var_deltat = "";
	String var_l_moon = "";
	String var_rad = "";
	String var_r_sun = "";
	String var_file_lat = "";
	String var_jd = "";
	String var_pi = "";
	String var_s_rise = "";
	String var_m_dez = "";
	String var_wpt_lon = "";
	String var_m_time = "";
	String var_jd_start = "";
	String var_wpt_lat = "";
	String var_devid = "";
	String var_pi2 = "";
	String var_raz = "";
	String var_new_lat = "";
	String var_new_wpt = "";
	String var_ogn_lon = "";
	String var_ggl = "";
	String var_raw = "";
	String var_file_nam = "";
	String var_metric = "";
	String var_az = "";
	String var_ltt = "";
	String var_quality = "";
	String var_s_dez = "";
	String var_s_ho = "";
	String var_tracking = "";
	String var_browser = "";
	String var_sd_moon = "";
	String var_s_az = "";
	String var_n = "";
	String var_m_ho = "";
	String var_zt = "";
	String var_gpscnt = "";
	String var_m_az = "";
	String var_ep = "";
	String var_new_wdist = "";
	String var_lst = "";
	String var_last_lat = "";
	String var_wpt = "";
	String var_geo_alt = "";
	String var_t = "";
	String var_origin = "";
	String var_ggb = "";
	String var_dez = "";
	String var_ogn_lat = "";
	String var_m_set = "";
	String var_sos = "";
	String var_ggh = "";
	String var_ho = "";
	String var_b_moon = "";
	String var_t_file = "";
	String var_goo = "";
	String var_status = "";
	String var_ph_moon = "";
	String var_r_moon = "";
	String var_samples = "";
	String var_geo_lat = "";
	String var_s_set = "";
	String var_mage = "";
	String var_file_alt = "";
	String var_df = "";
	String var_lsa = "";
	String var_new_lon = "";
	int err_timer1_tick = 0;
	int err_getownername = 0;
	int err_gps_gpsdecoded = 0;
	int err_buttopengps_click = 0;
	int err_cmbgpsport_selectionchanged = 0;
	int err_timer5_tick = 0;
	int err_mnuscancom_click = 0;
	int err_mnusetsystemdatetime_click = 0;
	int err_setdata = 0;
	int err_fileopenshow = 0;
	int err_buttweather_click = 0;
	int err_gpsgethdop = 0;
	int err_buttcombine_click = 0;
	int err_buttweaupdate_click = 0;
	
	public b4p(String[] args) {
		try{
			
			var_args = args;
			// CEnhancedObject and Other both receive this instance and are created before
			// initialize, so everything that runs later can already use them.
			CEnhancedObject = new Telnorel.EnhancedControls.CEnhancedObject(this);
			Other = new Telnorel.Other(this);
			dateFormat = "MM/dd/yyyy";
			timeFormat = "HH:mm";
			tdRunning = System.Threading.Thread.CurrentThread;
			// CodeBase is a URI string, so its directory part can still carry the scheme prefix
			// handled below.
			b4pdir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
			cPPC = "true";
			// CodeBase is a URI, so on the desktop the directory arrives as "file:\..." on Windows
			// and "file:/..." elsewhere; the prefix is stripped to leave a plain path. The prefix
			// also decides the platform flag: it stays "true" unless the path had the prefix and
			// the OS is not Windows CE.
			if (b4pdir.StartsWith(@"file:\") || b4pdir.StartsWith("file:/")) { 
				// Worked example: "file:\Program Files\App" has '\' at index 5, so six characters
				// go and "Program Files\App" remains; "file:/opt/app" has '/' there, so five go
				// and "/opt/app" keeps its leading slash.
				b4pdir = b4pdir.Remove(0, b4pdir[5] == '/' ? 5 : 6);
				if(System.Environment.OSVersion.Platform != System.PlatformID.WinCE)
				cPPC = "false";
			}
			// _globals runs after initialize and before _app_start, so the values it assigns are
			// already in place when _app_start runs.
			initialize();
			_globals();
			_app_start();
			// With no shownForm set, the message loop is skipped and the program ends as soon as
			// the constructor returns.
			if (shownForm != null) System.Windows.Forms.Application.Run(shownForm);
		} catch (System.Exception ex) {
			// Any exception that escapes the startup calls or the message loop ends up here: one
			// dialog is shown and the constructor returns, which ends Main.
			System.Windows.Forms.MessageBox.Show("Error loading program." + "\n" + ex.Message, "Basic4ppc", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
		}
		
	}
	
	/// <summary>
	/// Controls that implement IEnhancedControl register the handler themselves; anything else goes
	/// to CEnhancedObject with its name. A name missing from the Hashtable yields null, which falls
	/// to the second branch.
	/// </summary>
	private void AddRuntimeEvent(String name, String eventName, String subName) {
		 if(htControls[name] is IEnhancedControl) ((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName); else CEnhancedObject.AddRunTimeEvent(htControls[name], name, eventName, subName); 
	}
	/// <summary>
	/// Gives the program variables their starting values; an error here is reported through
	/// ShowError and the sub still returns an empty string.
	/// </summary>
	private String _globals(){
		try{
			
			
			// Constants are stored as text: pi, two pi, and 180 divided by pi (degrees per
			// radian), to be parsed with cul when used.
			var_pi = "3.14159265358979";
			var_pi2 = "6.28318530717958";
			var_rad = "57.2957795130824";
			
			// Zero-length arrays stand for empty lists, while var_posfix, var_browserlist and
			// var_data start with 4, 6 and 5 null slots.
			var_subkeys = new String[0];
			var_values = new String[0];
			var_words = new String[0];
			var_utm = new Double[0];
			var_binary = new Byte[0];
			var_posfix = new String[4];
			var_browserlist = new String[6];
			var_data = new String[5];
			var_zti = new Byte[0];
			
			// Flags are strings too, so later code tests them against "0" or "false" as text.
			var_lightning = "0";
			var_backlight = "false";
			var_tracking = "false";
			var_honyaku = "1F4C7B6A";
			
			// Registry subkey path of three segments under Software; each "\\" literal is a single
			// backslash separator.
			var_regkey = "Software" + "\\" + "ZalroVia" + "\\" + "Chikyu5";
			return "";
		} catch (System.Exception ex) {
			ShowError(ex, "_globals");
			return "";
		}
		
		
		
	}
	/// <summary>
	/// Handler pattern used throughout: the body runs inside try, any exception goes to ShowError
	/// with the sub's name, and an empty string is returned either way.
	/// </summary>
	private String _buttweaselect_click(){
		try{
			
			// This flips visibility.
			_panwealoc.Visible = !_panwealoc.Visible;
			return "";
		} catch (System.Exception ex) {
			ShowError(ex, "_buttweaselect_click");
			return "";
		}
		
	}
	
	/// <summary>
	/// Draws var_s as a six-digit counter on the waypoint form, using one image from _ilorange for
	/// each digit.
	/// </summary>
	private String _drawcounter(String var_s){
		int var_i = 0;
		string var_t;

		try{
			
			// Format string "d6": the 'd' means integer formatting, zero-padded to six digits.
			var_t = ("D6".ToLower(cul));
			
			// The 'd' branch is taken: var_s is parsed as a double, truncated toward zero and
			// padded. For example "123.7" becomes 123 and then "000123", and "" becomes "000000".
			// A negative value gains a leading '-', which double.Parse rejects in the loop, so the
			// sub ends in ShowError.
			var_s = ((var_t[0] == 'd') ? ((int)(var_s == "" ? 0d : double.Parse(var_s, cul))).ToString(var_t, cul) : (var_s == "" ? 0d : double.Parse(var_s, cul)).ToString(var_t, cul));
			
			var_i = 0;
			double S1 = 5;
			double V1 = var_i;
			// The counter runs as a double from 0 to 5 inclusive and is copied into var_i on each
			// pass, giving six digit positions; a value of a million or more has seven digits, and
			// only the leftmost six are drawn.
			for (; V1 <= S1; V1 = V1 + 1d) {
				var_i = (int)V1;
				
				// Each digit picks its image by numeric value and fills a 29-pixel-wide cell from
				// y 50 to 88: position 0 spans x 35 to 64, and position 5 spans x 180 to 209.
				_frmwaypoint.drawImage(_frmwaypoint.graphics, Other.GetBitmapFromString(_ilorange[(int)double.Parse(Other.SubString(var_s, var_i, 1), cul)]), (int)(35 + var_i*29), 50, (int)(35 + var_i*29 + 29), 88);
				
			}
			
			
			return "";
		} catch (System.Exception ex) {
			ShowError(ex, "_drawcounter");
			return "";
		}
		
		
		
	}
	private String _mnusketchpad_click(){
		try{
			
			// cPPC, set in the constructor, chooses between the device-style path and the desktop
			// path to a text editor executable.
			if (cPPC == "true") {
				Other.Shell("\\windows\\notes.exe","");
			} else {
				Other.Shell("c:\\windows\\notepad.exe","");
			}
			
			return "";
		} catch (System.Exception ex) {
			ShowError(ex, "_mnusketchpad_click");
			return "";
		}
		
	}
	private String _buttsetting_click(){
		try{
			
			// Toggles the settings panel, then refreshes the GPS form so it repaints with the
			// panel shown or hidden.
			_pansetting.Visible = !_pansetting.Visible;
			_frmgps.Refresh();
			
			return "";
		} catch (System.Exception ex) {
			ShowError(ex, "_buttsetting_click");
			return "";
		}
		
	}
	private String _mnumoonmidnight_click(){
		
		
		try{
			_labmoon.Text = " Moon Phases (Local Midnight)";
			// The menu item for the mode now in effect is disabled and the other one enabled, so
			// only a switch to the other mode can be picked.
			_mnumoonnoon.Enabled = true;
			_mnumoonmidnight.Enabled = false;
			
			// var_m_time is stored before _computemooncalendar runs, which receives "0.5" for this
			// midnight mode.
			var_m_time = "0";
			_computemooncalendar("0.5");
			return "";
		} catch (System.Exception ex) {
			ShowError(ex, "_mnumoonmidnight_click");
			return "";
		}
		
		
	}
		/// <summary>
		/// An empty string and "0" count as equal in either order; every other pair is compared
		/// exactly, so CompareEqual("0", "") is true but CompareEqual("0.0", "") is false.
		/// </summary>
		public Boolean CompareEqual(String rSide, String lSide) {
			if(lSide == "" && rSide == "0" || lSide == "0" && rSide == "") return true;
			return lSide == rSide;
		}
		/// <summary>
		/// Returns true when the program should stop (the user chose No, or a quit is already under
		/// way) and false when it should continue.
		/// </summary>
		public Boolean ShowError(System.Exception ex, String subName) {
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			// During shutdown, errors are swallowed without a dialog, so teardown is never
			// interrupted by prompts.
			if(quitFlag) return true;
			System.Collections.ArrayList timersWereEnabled = new System.Collections.ArrayList();
			// The message box pumps messages while it is open, so enabled forms timers in
			// htControls would keep ticking and could raise further errors behind it; they are
			// switched off first and remembered.
			foreach (System.Collections.DictionaryEntry entry in htControls) {
				object c = entry.Value;
				if(c is System.Windows.Forms.Timer && ((System.Windows.Forms.Timer)c).Enabled) {
					((System.Windows.Forms.Timer)c).Enabled = false;
					timersWereEnabled.Add(c);
				}
			}
			// Choosing No sets quitFlag before closing mainForm, so errors raised while the forms
			// close are suppressed by the check above.
			if (System.Windows.Forms.MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "Basic4ppc", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No) {
				quitFlag = true;
				if(mainForm != null) mainForm.Close();
				return true;
			} else {
				// Only the timers this call disabled are turned back on; timers that were already
				// off stay off.
				foreach (System.Windows.Forms.Timer t in timersWereEnabled) t.Enabled = true;
				return false;
			}
		}
		/// <summary>
		/// Tears down shared state: streams are closed, non-main forms closed, timers stopped and
		/// disposable controls disposed, then both tables are emptied.
		/// </summary>
		public void CloseProgram() {
			// Set first, so any ShowError reached during teardown returns at once instead of
			// opening a dialog.
			quitFlag = true;
			this.shownForm = null;
			if(CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();
			// Stream closes are not wrapped in try, so a Close that throws leaves the remaining
			// streams and all controls untouched.
			foreach (System.Collections.DictionaryEntry entry in htStreams) ((IStream)entry.Value).Close();
			htStreams.Clear();
			foreach (System.Collections.DictionaryEntry entry in htControls) {
				object o = entry.Value;
				// mainForm is left out of the Close branch, but like every other entry it still
				// reaches the dispose step below.
				if(o is Telnorel.EnhancedControls.CEnhancedForm && o != this.mainForm) ((Telnorel.EnhancedControls.CEnhancedForm)o).Close();
				else if(o is System.Windows.Forms.Timer) {
					((System.Windows.Forms.Timer)o).Enabled = false;
				}
				// Dispose failures are ignored so that one failing control does not stop the rest
				// from being released.
				try {
					if(o != null && o is IDisposable) ((IDisposable)o).Dispose();
				} catch {}
			}
			htControls.Clear();
			// A full collection runs after the tables are cleared, so the released controls and
			// streams are no longer referenced from here.
			System.GC.Collect();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
	}
}
