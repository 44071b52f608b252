/*
 * Starts up and drives the main form of a GPS and sky-data application. _app_start builds each
 * helper object and registers it by name in htControls and CEnhancedObject.htShemotAzamim. It then
 * draws the start images, fills the weather list, loads settings from gps.ini and origin.txt (or
 * sets defaults) and creates the working folders. The other handlers read shared string fields
 * (var_*), which are parsed with the culture cul, where an empty string counts as 0. Every handler
 * returns an empty string and passes any exception to ShowError, apart from the retry path in
 * _buttweather_click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telnorel {
public partial class b4p {

/// <summary>
/// Builds one text summary of the sun fields and shows it in a modal box. _timer5 is stopped while
/// the box is open and restarted only after it closes normally.
/// </summary>
private string _buttcompsun_click() {
string _msg="";
try {
_timer5.Enabled = false;
// Each angle is the stored value times var_rad, so an empty var_rad shows every angle as 0. For
// example, var_s_az "2" with var_rad "10" shows "Azimuth: 20.00°".
_msg=("Azimuth: "+((var_s_az.Equals("")?0:Double.Parse(var_s_az,cul))*(var_rad.Equals("")?0:Double.Parse(var_rad,cul))).ToString("n2",cul))+Convert.ToString('°')+"\r\n";
_msg=_msg+("Altitude: "+((var_s_ho.Equals("")?0:Double.Parse(var_s_ho,cul))*(var_rad.Equals("")?0:Double.Parse(var_rad,cul))).ToString("n2",cul))+Convert.ToString('°')+"\r\n";
_msg=_msg+("Distance: "+(var_r_sun.Equals("")?0:Double.Parse(var_r_sun,cul)).ToString("n5",cul))+" AU\r\n";
_msg=_msg+("Max elevation: ");
// The branch follows the sign of var_gb, and 0 takes the else branch. With var_gb*var_rad = 50 and
// var_s_dez*var_rad = 20, the result is 90 − 50 + 20 = 60.0. With −30 and −10, the else branch
// gives 90 − 30 + 10 = 70.0.
if ((var_gb.Equals("")?0:Double.Parse(var_gb,cul))>0) {
_msg=_msg+((90.0-(var_gb.Equals("")?0:Double.Parse(var_gb,cul))*(var_rad.Equals("")?0:Double.Parse(var_rad,cul))+(var_s_dez.Equals("")?0:Double.Parse(var_s_dez,cul))*(var_rad.Equals("")?0:Double.Parse(var_rad,cul))).ToString("n1",cul))+Convert.ToString('°')+"\r\n";
}
else {
_msg=_msg+((90.0+(var_gb.Equals("")?0:Double.Parse(var_gb,cul))*(var_rad.Equals("")?0:Double.Parse(var_rad,cul))-(var_s_dez.Equals("")?0:Double.Parse(var_s_dez,cul))*(var_rad.Equals("")?0:Double.Parse(var_rad,cul))).ToString("n1",cul))+Convert.ToString('°')+"\r\n";
}
// The product is turned back into a culture-formatted string because _degreetime, like _hours2hhmm
// below, takes its input as a string.
_msg=_msg+("Light time: "+_degreetime(((var_r_sun.Equals("")?0:Double.Parse(var_r_sun,cul))/173.14463348442*(var_pi2.Equals("")?0:Double.Parse(var_pi2,cul))).ToString(cul)))+"\r\n";
_msg=_msg+("Rise: "+_hours2hhmm(var_s_rise))+"\r\n";
_msg=_msg+("Transit: "+_hours2hhmm(var_s_tran))+"\r\n";
_msg=_msg+("Set: "+_hours2hhmm(var_s_set));
MessageBox.Show(_msg," Sun",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
_timer5.Enabled = true;
return "";}
catch (Exception e) {
ShowError(e,"_buttcompsun_click");
}
return "";}

/// <summary>
/// Startup order matters. _registration runs after _reg and _input exist, and the saved settings
/// are read only after the combo boxes and the weather list they index into are ready.
/// </summary>
private string _app_start() {
string _i="";
try {
// Each helper is first removed by key so the Add that follows never meets an existing key. The
// Contains test keeps a second name entry from being made for the same object.
htControls.Remove((Object)("_reg"));
this._reg = new Registry.Registry();
htControls.Add(("_reg"),this._reg);
if (CEnhancedObject.htShemotAzamim.Contains(this._reg)==false)CEnhancedObject.htShemotAzamim.Add(this._reg,"_reg");
this._reg.RootKey((uint)(2147483649.0));
htControls.Remove((Object)("_input"));
this._input = new ControlsExDevice.InputBox();
htControls.Add(("_input"),this._input);
if (CEnhancedObject.htShemotAzamim.Contains(this._input)==false)CEnhancedObject.htShemotAzamim.Add(this._input,"_input");
_registration();
htControls.Remove("_systime");
this._systime = new SysTime.SysTime();
htControls.Add(("_systime"),this._systime);
if (CEnhancedObject.htShemotAzamim.Contains(this._systime)==false)CEnhancedObject.htShemotAzamim.Add(this._systime,"_systime");
// The wait cursor is reset at the end of the try block only, so a failure in between leaves it
// showing.
Cursor.Current = Cursors.WaitCursor;
htControls.Remove("_hard");
this._hard = new System.Hardware();
htControls.Add(("_hard"),this._hard);
if (CEnhancedObject.htShemotAzamim.Contains(this._hard)==false)CEnhancedObject.htShemotAzamim.Add(this._hard,"_hard");
htControls.Remove("_lv1");
// The list view fills frmGPSRaw at 240×270, and its two columns (117 + 120) span that width.
this._lv1 = new ListView.Listview(CEnhancedObject.GetControlStringOrRef("frmGPSRaw"),0,0,240,270);
htControls.Add(("_lv1"),this._lv1);
if (CEnhancedObject.htShemotAzamim.Contains(this._lv1)==false)CEnhancedObject.htShemotAzamim.Add(this._lv1,"_lv1");
this._lv1.AddColumn("Param",117,0,false);
this._lv1.AddColumn("Value",120,0,false);
this._lv1.FullRowSelect = true;
htControls.Remove("_lv3");
this._lv3 = new ListView.Listview(CEnhancedObject.GetControlStringOrRef("frmMoon"),0,130,240,140);
htControls.Add(("_lv3"),this._lv3);
if (CEnhancedObject.htShemotAzamim.Contains(this._lv3)==false)CEnhancedObject.htShemotAzamim.Add(this._lv3,"_lv3");
// The same handler, CEnhancedObject.MetapelEruim, is attached here, to _ni.Click and to
// _gps.GPSDecoded.
this._lv3.SelectionChanged += new EventHandler(CEnhancedObject.MetapelEruim);
this._lv3.AddColumn("Day",70,0,false);
this._lv3.AddColumn("Age [d]",50,1,false);
this._lv3.AddColumn("Phase ["+Convert.ToString('°')+"]",50,1,false);
this._lv3.AddColumn("Size [']",50,1,false);
this._lv3.FullRowSelect = true;
// cPPC is compared as the string "true". Only this branch creates the notify icon. The other
// branch disables the backlight and minimise menus and uses a one-second _timer1 instead of two
// seconds.
if (cPPC=="true") {
this._timer1.Interval = 2000;
_hard.GCCollect();
htControls.Remove("_ni");
this._ni = new NotifyIconNS.NotifyIcon();
htControls.Add(("_ni"),this._ni);
if (CEnhancedObject.htShemotAzamim.Contains(this._ni)==false)CEnhancedObject.htShemotAzamim.Add(this._ni,"_ni");
this._ni.Click += new EventHandler(CEnhancedObject.MetapelEruim);
this._ni.Add();
this.var_browser = "\\windows\\iexplore.exe";
}
else {
this._timer1.Interval = 1000;
this._mnubacklight.Enabled = false;
this._mnuminimize.Enabled = false;
this.var_browser = "c:\\program files\\internet explorer\\iexplore.exe";
}
// Both images are drawn onto _frmgps stacked vertically (0–136 and 137 down), then Refresh
// repaints the form.
_frmgps.drawImage(_frmgps.graphics,Other.GetBitmapFromString("images\\banner.gif"),0,137,240,237);
_frmgps.drawImage(_frmgps.graphics,Other.GetBitmapFromString("images\\screen.jpg"),0,0,240,136);
_frmgps.Refresh();
htControls.Remove("_converter");
this._converter = new DecodeGPS.Converter();
htControls.Add(("_converter"),this._converter);
if (CEnhancedObject.htShemotAzamim.Contains(this._converter)==false)CEnhancedObject.htShemotAzamim.Add(this._converter,"_converter");
htControls.Remove("_serial1");
this._serial1 = new Serial.Serial();
htControls.Add(("_serial1"),this._serial1);
if (CEnhancedObject.htShemotAzamim.Contains(this._serial1)==false)CEnhancedObject.htShemotAzamim.Add(this._serial1,"_serial1");
htControls.Remove("_gps");
this._gps = new DecodeGPS.GPS();
htControls.Add(("_gps"),this._gps);
if (CEnhancedObject.htShemotAzamim.Contains(this._gps)==false)CEnhancedObject.htShemotAzamim.Add(this._gps,"_gps");
this._gps.GPSDecoded += new EventHandler(CEnhancedObject.MetapelEruim);
this._imgsat.MyBitmap = Other.GetBitmapFromString("ant-off.gif");
// The weather table is sorted ascending on its first column, so the combo items below appear in
// that order.
this._tblwea.LoadCSV("weather.csv",',',false,true);
this._tblwea.dataTable.DefaultView.Sort = this._tblwea.TableStyles[0].GridColumnStyles[0].MappingName+" ASC";
// The loop counts with the double _row, but the row index passed to GetCell comes from the string
// _i, which starts at "0" and is set to _row+1 after each item. An empty table gives _last = −1,
// and nothing is added.
_i = ("0");
double _last=this._tblwea.dataTable.DefaultView.Count-1;
for (double _row=double.Parse(_i,cul);_row<=_last;_row+=1) {
this._cmbweather.Items.Add(this._tblwea.GetCell(this._tblwea.TableStyles[0].GridColumnStyles[0].MappingName,(int)(_i.Equals("")?0:Double.Parse(_i,cul)),true));
_i = (_row+1).ToString(cul);
}
// gps.ini is read line by line in a fixed order: port index, rate index, metric flag, var_zt,
// var_sv, author, var_goo, AM/PM flag, weather index, document, tokyo flag, server. A missing text
// line becomes "@eof@". A missing index line makes double.Parse throw, and a missing flag line
// makes Convert.ToBoolean("@eof@") throw, which sends control to the catch block.
if (System.IO.File.Exists(System.IO.Path.Combine(this.b4pdir,"gps.ini")).ToString().ToLower()=="true") {
htStreams.Add("c1",new CStreamReader(System.IO.Path.Combine(this.b4pdir,"gps.ini"),System.Text.Encoding.UTF8));
this._cmbgpsport.SelectedIndex = (int)(double.Parse(((System.IO.StreamReader)(htStreams["c1"])).ReadLine(),cul));
this._cmbgpsrate.SelectedIndex = (int)(double.Parse(((System.IO.StreamReader)(htStreams["c1"])).ReadLine(),cul));
this.var_metric = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
this.var_zt = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
this.var_sv = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
this.var_author = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
this._txtauthor.Text = var_author;
this.var_goo = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
this._chkampm.Checked = Convert.ToBoolean((((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@").ToLower());
this._cmbweather.SelectedIndex = (int)(double.Parse(((System.IO.StreamReader)(htStreams["c1"])).ReadLine(),cul));
this._txtdocument.Text = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
this._chktokyo.Checked = Convert.ToBoolean((((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@").ToLower());
this._txtserver.Text = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
if (htStreams.Contains( "c1")==true) {
((CStreamReader)(htStreams["c1"])).Close();
htStreams.Remove("c1");
System.GC.Collect();
}
}
else {
// Defaults when gps.ini is absent. var_zt is not set here but left to _gettimezone. The weather,
// document, tokyo and server settings keep their current values.
this._cmbgpsport.SelectedIndex = 6;
this._cmbgpsrate.SelectedIndex = 0;
this.var_metric = "0";
_gettimezone();
this.var_sv = "0";
this.var_author = _getownername();
this._txtauthor.Text = var_author;
this.var_goo = "";
this._chkampm.Checked = false;
}
// This runs after either branch. An empty var_sv selects index 0.
this._txtzt.Text = var_zt;
this._cmbsv.SelectedIndex = (int)(var_sv.Equals("")?0:Double.Parse(var_sv,cul));
// A metric value of "1" checks the imperial menu. Any other value leaves both menu checks as they
// were.
if (CompareEqual(var_metric,"1")) {
this._mnuimperial.Checked = true;
this._mnumetric.Checked = false;
}
// origin.txt holds latitude then longitude, one per line. Without the file, both are "0".
if (System.IO.File.Exists(System.IO.Path.Combine(this.b4pdir,"origin.txt")).ToString().ToLower()=="true") {
htStreams.Add("c1",new CStreamReader(System.IO.Path.Combine(this.b4pdir,"origin.txt"),System.Text.Encoding.UTF8));
this.var_ogn_lat = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
this.var_ogn_lon = ((System.IO.StreamReader)(htStreams["c1"])).ReadLine()??"@eof@";
if (htStreams.Contains( "c1")==true) {
((CStreamReader)(htStreams["c1"])).Close();
htStreams.Remove("c1");
System.GC.Collect();
}
}
else {
this.var_ogn_lat = "0";
this.var_ogn_lon = "0";
}
// The origin becomes the last and current position. var_gb is the latitude that _buttcompsun_click
// uses for the maximum elevation, and all four are set before _fillgpsarrays runs.
this.var_last_lat = var_ogn_lat;
this.var_last_lon = var_ogn_lon;
this.var_gb = var_ogn_lat;
this.var_gl = var_ogn_lon;
_fillgpsarrays();
this._cmbwptinterval.SelectedIndex = 2;
this._cmbgoocom.SelectedIndex = 0;
// CreateDirectory does nothing for a folder that already exists, so this is safe to repeat on
// every start. tracks\trk is the folder checked in _cmbwptname_selectionchanged.
System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.b4pdir,"documents"));
System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.b4pdir,"combined"));
System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.b4pdir,"tracks\\trk"));
System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.b4pdir,"tracks\\wpt"));
System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.b4pdir,"tracks\\csv"));
// Produces "dd/MM/yyyy": .NET reads lowercase "mm" as minutes, so the month letters must be
// uppercase.
this.dateFormat = "dd/mm/yyyy".ToLower().Replace("m","M");
_readimages();
this.var_raw = "0";
// Fills the top 240×100 area of the waypoint form before the counter is drawn for var_raw "0".
_frmwaypoint.line(_frmwaypoint.graphics,0,0,240,100,Color.FromArgb(-16777216),true,true);
_drawcounter(var_raw);
_txtwptname.Height = 20;
_frmgps.show();
// The settings panel is opened only when gps.ini does not exist.
if (System.IO.File.Exists(System.IO.Path.Combine(this.b4pdir,"gps.ini")).ToString().ToLower()=="false") {
_pansetting.Visible = true;
}
Cursor.Current = Cursors.Default;
return "";}
catch (Exception e) {
// Closes and removes a "c1" stream left open by a failed read, so a later htStreams.Add("c1") does
// not collide with it.
if (htStreams.Contains( "c1")==true) {
((CStreamReader)(htStreams["c1"])).Close();
htStreams.Remove("c1");
System.GC.Collect();
}
ShowError(e,"_app_start");
}
return "";}

/// <summary>
/// Uses a one-shot retry. _i is set to 1 before lastweather.txt is read. On failure, the catch
/// stores the error, sets err_buttweather_click to 1 and calls this method again, and that call
/// clears the flag, skips the read and just shows _frmweather. A failure in that second call has _i
/// = 0 and goes to ShowError.
/// </summary>
private string _buttweather_click() {
int _i=(int)(0);
try {
if (err_buttweather_click==1) {
this.err_buttweather_click = 0;
}
else {
_i = 1;
// The saved weather text is loaded only when the box is empty, and the last-weather image is shown
// only after a successful read.
if (_txtweadata.Text.Equals("")) {
htStreams.Add("c1",new CStreamReader(System.IO.Path.Combine(this.b4pdir,"lastweather.txt"),System.Text.Encoding.UTF8));
_txtweadata.Text = (((System.IO.StreamReader)(htStreams["c1"])).ReadToEnd());
if (htStreams.Contains( "c1")==true) {
((CStreamReader)(htStreams["c1"])).Close();
htStreams.Remove("c1");
System.GC.Collect();
}
this._imgbuttlastweather.Visible = true;
}
}
_frmweather.show();
return "";}
catch (Exception e) {
if (_i>0) {
this.lastError = e;
this.err_buttweather_click = _i;
this.localVars = new string[0];
return _buttweather_click();
}
ShowError(e,"_buttweather_click");
}
return "";}

private string _txttitle_gotfocus() {
try {
_txttitle.Text = _txtgooname.Text;
this._chkset.Checked = false;
return "";}
catch (Exception e) {
ShowError(e,"_txttitle_gotfocus");
}
return "";}

/// <summary>
/// Toggles _timer2 and moves _labmark under the pause button. Resuming also calls _timer2_tick at
/// once, so tracking does not wait a full interval for its next tick.
/// </summary>
private string _buttwptpause_click() {
try {
_labmark.Left = this._buttwptpause.Left;
if (this._timer2.Enabled.ToString().ToLower()==("true")) {
this._timer2.Enabled = false;
this._buttwptpause.Text = "Resume";
_labtrack.Text = "Tracking paused, press [Resume] to continue or [Stop] to finish.";
}
else {
this._timer2.Enabled = true;
this._timer2_tick();
this._buttwptpause.Text = "Pause";
_labtrack.Text = "Tracking resumed.\r\nPress [Pause] to temporarily halt or [Stop] to finish.";
}
return "";}
catch (Exception e) {
ShowError(e,"_buttwptpause_click");
}
return "";}

/// <summary>
/// A negative SelectedIndex means nothing is selected. The result of the Yes/No box is compared as
/// text, where "7" is DialogResult.No. After deleting, the file list is rebuilt for the current
/// folder index.
/// </summary>
private string _buttfiledelete_click() {
string _answer="";
try {
if (_lstfiles.SelectedIndex<0.0) {
return "";
}
// The name shown and the file deleted both come from var_curfile, not from the list entry.
_answer = ((int)MessageBox.Show("Delete "+System.IO.Path.GetFileName(this.var_curfile)+"?"," File Manager",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)).ToString(cul);
if (CompareEqual(_answer,"7")) {
return "";
}
System.IO.File.Delete(System.IO.Path.Combine(this.b4pdir,this.var_curfile));
_getkmlfiles(_lstdirs.SelectedIndex.ToString(cul));
return "";}
catch (Exception e) {
ShowError(e,"_buttfiledelete_click");
}
return "";}

/// <summary>
/// Clears the raw GPS text each time, whether the box is being shown or hidden.
/// </summary>
private string _mnuraw_click() {
try {
this._txtgpsraw.Text = "";
_txtgpsraw.Visible = !_txtgpsraw.Visible;
return "";}
catch (Exception e) {
ShowError(e,"_mnuraw_click");
}
return "";}

/// <summary>
/// Clears the image area and draws the _ilphase image chosen by the whole part of var_x. For
/// example, "3.7" picks index 3 and an empty value picks 0. An index outside _ilphase throws and
/// goes to ShowError.
/// </summary>
private string _showmoonphaseimage(string var_x) {
try {
_frmmoon.line(_frmmoon.graphics,0,20,240,130,Color.FromArgb(-16777216),true,true);
_frmmoon.drawImage(_frmmoon.graphics,Other.GetBitmapFromString(_ilphase[(int)Math.Floor((var_x.Equals("")?0:Double.Parse(var_x,cul)))]),120,25,220,125);
return "";}
catch (Exception e) {
ShowError(e,"_showmoonphaseimage");
}
return "";}

private string _buttviewge_click() {
try {
if (_lstfiles.SelectedIndex<0.0) {
return "";
}
// The viewer path depends on the platform. The desktop call wraps the file path in quotes so a
// path with spaces stays one argument.
if (cPPC=="true") {
Other.Shell("\\ipaq file store\\GoogleMaps\\GoogleMaps.exe",_alfiles[_lstfiles.SelectedIndex].ToString());
}
else {
Other.Shell("c:\\program files\\google\\google earth\\googleearth.exe",'"'+_alfiles[_lstfiles.SelectedIndex].ToString()+'"');
}
return "";}
catch (Exception e) {
ShowError(e,"_buttviewge_click");
}
return "";}

private string _mnucalc_click() {
try {
if (cPPC=="true") {
Other.Shell("\\windows\\calc.exe","");
}
else {
Other.Shell("c:\\windows\\system32\\calc.exe","");
}
return "";}
catch (Exception e) {
ShowError(e,"_mnucalc_click");
}
return "";}

private string _cmbwptname_selectionchanged(string var_index, string var_value) {
try {
this._txtwptname.Text = var_value;
// The second argument already starts with b4pdir, so when b4pdir is an absolute path, Combine
// returns that argument unchanged. The box only warns and does not stop the name from being used.
if (System.IO.File.Exists(System.IO.Path.Combine(this.b4pdir,b4pdir+"\\tracks\\trk\\track-"+var_value+".gpx")).ToString().ToLower()=="true") {
MessageBox.Show("A GPX tracking file with this name already exists. It will be overwritten if you chose this file name."," Tracking",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
}
return "";}
catch (Exception e) {
ShowError(e,"_cmbwptname_selectionchanged");
}
return "";}
}
}
