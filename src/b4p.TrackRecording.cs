/*
 * Handles several form events and helpers for a GPS tool: fetching weather pages, starting track
 * recording, the lightning timer, place-file saving, file listing, Julian-day formatting and
 * great-circle distance. Track recording writes the header of a GPX track file, a GPX waypoint
 * file and a CSV file, then reopens all three for appending under stream keys c2, c3 and c4 and
 * starts _timer2. Handlers share form-level fields such as var_geo_*, var_tracking and htStreams.
 * Every method returns a string, traps its own exceptions and reports them through ShowError.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Telnorel {
public partial class b4p {
/// <summary>
/// Uses a resume-on-error scheme: once err is set to 1, a failure saves the locals, records err in
/// err_buttweaupdate_click and calls this method again. The re-entry sees the flag set to 1, clears
/// it, shows the connection message and returns. A failure before err is set goes straight to
/// ShowError.
/// </summary>
private string _buttweaupdate_click() {
string _retval_ = "";
string var_weavargs = "";
string var_weaurl = "";
string var_html = "";
string var_url = "";
int err = 0;
try
{
// Retain values if resuming on error
if (err_buttweaupdate_click > 0)
{
var_url = localVars[3];
var_html = localVars[2];
var_weaurl = localVars[1];
var_weavargs = localVars[0];
if (err_buttweaupdate_click == 1)
{
err_buttweaupdate_click = 0;
MessageBox.Show("Connection error or device is offline.", " Weather", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
return _retval_;
}
}
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
_panwealoc.Visible = false;

var_weaurl = _txtwealocation.Text;
// A numeric entry is used as a station id; any other text is treated as a place name, with spaces
// turned into underscores, for example "New York" becomes "New_York".
if(Other.IsNumber(var_weaurl)=="true")
{
var_weavargs = "/global/stations/";}
else
{
var_weaurl = var_weaurl.Replace(" ","_");
var_weavargs = "/US/";}

var_url = "http://mobile.wunderground.com" + var_weavargs + var_weaurl + ".html";
err = 1;	// Set next error goto
// Removing the old entry first keeps the Add from meeting the key left by an earlier click.
htControls.Remove("_response");
_response = new HTTP.WebResponse();
htControls.Add("_response",_response);
	if (CEnhancedObject.htShemotAzamim.Contains(_response)==false) CEnhancedObject.htShemotAzamim.Add( _response,"_response");

htControls.Remove("_request");
_request = new HTTP.WebRequest(var_url);
htControls.Add("_request",_request);
	if (CEnhancedObject.htShemotAzamim.Contains(_request)==false) CEnhancedObject.htShemotAzamim.Add( _request,"_request");

_response.Value = _request.GetResponse();
var_html = _response.GetString();
_response.Close();
// The fetched HTML goes through _setdata, and its result is what the text box shows.
_txtweadata.Text = _setdata(var_html);
_imgbuttlastweather.Visible = false;
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
return _retval_;
}
catch (Exception exc)
{
if (err > 0)
{
lastError = exc;
err_buttweaupdate_click = err;
// Store local variables if resuming
localVars = new String[] {var_weavargs, var_weaurl, var_html, var_url};
return _buttweaupdate_click();
}
ShowError(exc, "_buttweaupdate_click");
return _retval_;
}
}
/// <summary>
/// Refuses to start when _signallost reports true, when no name is given, or when the user declines
/// to overwrite an existing track file. Each output file gets its header written and closed, then
/// is reopened in append mode so that later timer ticks can add points.
/// </summary>
private string _buttwptactivate_click() {
string _retval_ = "";
string var_vbanok = "";
string var_header = "";
try
{
if(_signallost("1").ToLower(cul)=="true")
{
return _retval_;
};
if(_txtwptname.Text=="")
{
MessageBox.Show("No file name specified.", " Tracking", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
return _retval_;
};
if(File.Exists(Path.Combine(b4pdir,b4pdir + "\\tracks\\trk\\track-" + _txtwptname.Text + ".gpx")).ToString(cul).ToLower(cul)=="true")
{
// The DialogResult is compared as its integer text; DialogResult.No has the value 7.
var_vbanok = ((int)MessageBox.Show("A GPX tracking file with this name already exists. Overwrite?", " Tracking", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1)).ToString(cul);
if(CompareEqual(var_vbanok, "7"))
{
_txtwptname.Text = "";
return _retval_;};};
// The start position is copied before the optional datum conversion, so the Start waypoint below
// uses var_ggb, var_ggl and var_ggh as _tokyo2wgs84 leaves them.
var_ggb = var_geo_lat;
var_ggl = var_geo_lon;
var_ggh = var_geo_alt;

if(_chktokyo.Checked.ToString(cul).ToLower(cul)=="true")
{
_tokyo2wgs84(var_ggl,var_ggb);};
_drawcounter("0");
_labmark.Left = _buttwptactivate.Left;
_frmwaypoint.Refresh();
var_wpt = "0";
var_header = "";
// The track header leaves trk and trkseg open, so points appended later fall inside the segment.
var_header = var_header + "<?xml version=" + "\"".ToString(cul) + "1.0" + "\"".ToString(cul) + " encoding=" + "\"".ToString(cul) + "UTF-8" + "\"".ToString(cul) + " standalone=" + "\"".ToString(cul) + "no" + "\"".ToString(cul) + " ?>\r\n";
var_header = var_header + "<gpx xmlns=" + "\"".ToString(cul) + "http://www.topografix.com/GPX/1/1" + "\"".ToString(cul) + " creator=" + "\"".ToString(cul) + "Chikyu5" + "\"".ToString(cul)  + " version=" + "\"".ToString(cul) + "1.00" + "\"".ToString(cul) + " xmlns:xsi=" + "\"".ToString(cul) + "http://www.w3.org/2001/XMLSchema-instance" + "\"".ToString(cul) + " xsi:schemaLocation=" + "\"".ToString(cul) + "http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd" + "\"".ToString(cul) + ">\r\n";
var_header = var_header + "<metadata>\r\n";
var_header = var_header + "  <time>" + _gps2date(_gps.UTCDate) + "T" + _gps2time(_gps.UTCTime) + "Z</time>\r\n";
var_header = var_header + "</metadata>\r\n";
var_header = var_header + "<trk>\r\n";
// SecurityElement.Escape replaces XML special characters such as & and < so the name cannot break
// the markup.
var_header = var_header + "  <name>" + System.Security.SecurityElement.Escape(_txtwptname.Text) + "</name>\r\n";
var_header = var_header + "    <trkseg>";

htStreams.Add("c4",new CStreamWriter(Path.Combine(b4pdir,"tracks\\trk\\track-" + _txtwptname.Text + ".gpx") ,false, System.Text.Encoding.UTF8));
((System.IO.StreamWriter)htStreams["c4"]).WriteLine(var_header);
// Each header stream must be closed and its key removed before the append streams are added under
// the same key, because Add fails on a key that is already present.
if(htStreams.Contains("c4"))
{
((IStream)htStreams["c4"]).Close();
htStreams.Remove("c4");
	GC.Collect();
};
var_header = "<?xml version=" + "\"".ToString(cul) + "1.0" + "\"".ToString(cul) + "?>\r\n";
var_header = var_header + "<gpx version=" + "\"".ToString(cul) + "1.1" + "\"".ToString(cul);
var_header = var_header + " creator=" + "\"".ToString(cul) + "Chikyu5" + "\"".ToString(cul) + ">\r\n";
var_header = var_header + "  <time>" + _gps2date(_gps.UTCDate) + "T" + _gps2time(_gps.UTCTime) + "Z</time>\r\n";
var_header = var_header + "  <wpt lat=" + "\"".ToString(cul) + var_ggb + "\"".ToString(cul) + " lon=" + "\"".ToString(cul) + var_ggl + "\"".ToString(cul) + ">\r\n";
var_header = var_header + "    <ele>" + var_ggh + "</ele>\r\n";
var_header = var_header + "    <time>" + _gps2date(_gps.UTCDate) + "T" + _gps2time(_gps.UTCTime) + "Z</time>\r\n";
var_header = var_header + "    <name>Start</name>\r\n";
var_header = var_header + "    <sym>http://www.iconhost.example/gooicons/start.png</sym>\r\n";
var_header = var_header + "  </wpt>";

htStreams.Add("c3",new CStreamWriter(Path.Combine(b4pdir,"tracks\\wpt\\waypoint-" + _txtwptname.Text + ".gpx") ,false, System.Text.Encoding.UTF8));
((System.IO.StreamWriter)htStreams["c3"]).WriteLine(var_header);
if(htStreams.Contains("c3"))
{
((IStream)htStreams["c3"]).Close();
htStreams.Remove("c3");
	GC.Collect();
};
htStreams.Add("c2",new CStreamWriter(Path.Combine(b4pdir,"tracks\\csv\\" + _txtwptname.Text + ".csv") ,false, System.Text.Encoding.ASCII));
((System.IO.StreamWriter)htStreams["c2"]).WriteLine("Date,Time,Latitude,Longitude,Altitude,Distance,Speed,Course,#Sats");
if(htStreams.Contains("c2"))
{
((IStream)htStreams["c2"]).Close();
htStreams.Remove("c2");
	GC.Collect();
};
_buttwptstop.Enabled = true;
_buttwptpause.Enabled = true;
_buttwptactivate.Enabled = false;
_txtwptname.Enabled = false;
_cmbwptname.Enabled = false;
// Reopen streams for appending the next points
htStreams.Add("c3",new CStreamWriter(Path.Combine(b4pdir,"tracks\\wpt\\waypoint-" + _txtwptname.Text + ".gpx") ,true, System.Text.Encoding.UTF8));
htStreams.Add("c2",new CStreamWriter(Path.Combine(b4pdir,"tracks\\csv\\" + _txtwptname.Text + ".csv") ,true, System.Text.Encoding.UTF8));
htStreams.Add("c4",new CStreamWriter(Path.Combine(b4pdir,"tracks\\trk\\track-" + _txtwptname.Text + ".gpx") ,true, System.Text.Encoding.UTF8));
// Retain last position
var_wpt_lon = var_new_lon;
var_wpt_lat = var_new_lat;
var_samples = "0";
// The combo value is in minutes: 0.5 gives 0.5 × 60000 = 30000 ms.
_timer2.Interval = (int)(double.Parse(_cmbwptinterval.Items[_cmbwptinterval.SelectedIndex].ToString(), cul)*60000);
_timer2.Enabled = true;
// Calling the tick handler directly records a first point at once instead of waiting a full
// interval.
_timer2_tick();
var_tracking = "true";
_labtrack.Text = "Tracking activated. Press [Pause] to temporarily halt or [Stop] to finish.";
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_buttwptactivate_click");
return _retval_;
}
}
/// <summary>
/// Wraps a value into the range 0 to under 24 with x − floor(x/24)·24, so 27.5 gives 3.5 and −3
/// gives 21. An empty string counts as 0.
/// </summary>
private string _hrs(string var_x) {
string _retval_ = "";
try
{
_retval_ = (((double.Parse(var_x==""?"0":var_x, cul)-Math.Floor( ((double.Parse(var_x==""?"0":var_x, cul)) /24)) * 24))).ToString(cul)
;
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_hrs");
return "";
}
}
/// <summary>
/// Stops the lightning timer and shows var_df divided by var_sos, then by 1000, rounded to two
/// decimals, together with the distance in meters and in feet.
/// </summary>
private string _buttlightstop_click() {
string _retval_ = "";
try
{
_timerlightning.Enabled = false;
_imgbutttime.Text = (Math.Round(((double.Parse(var_df==""?"0":var_df, cul) / double.Parse(var_sos==""?"0":var_sos, cul)) / 1000),2)).ToString(cul) + " " + "sec";
// Feet use the factor 3.281, so 1000 meters shows as 3281 feet.
_imgbuttres.Text = "Distance: " + var_df + " meters, " + (Math.Round(((double.Parse(var_df==""?"0":var_df, cul) * 3.281)),0)).ToString(cul) + " feet";
Other.Sound(Path.Combine(b4pdir,b4pdir + "\\thunder.wav"));
_buttlightstart.Enabled = true;
_buttlightstop.Enabled = false;
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_buttlightstop_click");
return _retval_;
}
}
/// <summary>
/// Rejects a name that is empty or starts with a space, and returns quietly when _signallost
/// reports true.
/// </summary>
private string _buttgoosave_click() {
string _retval_ = "";
try
{
if ((_txtgooname.Text == "" || Other.SubString(_txtgooname.Text,0, 1) == " "))
{
MessageBox.Show("No file name specified.", " Place Files", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
return _retval_;};
if(_signallost("1").ToLower(cul)=="true")
{
return _retval_;
};
// _meanaverage runs before _createkml.
_meanaverage();
_createkml();
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_buttgoosave_click");
return _retval_;
}
}
private string _frmcompass_close() {
string _retval_ = "";
try
{
_timer5.Enabled = false;
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_frmcompass_close");
return _retval_;
}
}
/// <summary>
/// var_index picks a directory from _aldirs. Other.FileSearch fills _alfiles from it, the list is
/// sorted, and each entry's file name is added to _lstfiles.
/// </summary>
private string _getkmlfiles(string var_index) {
string _retval_ = "";
try
{
_alfiles.Clear();
_lstfiles.Items.Clear();
Other.FileSearch("_alfiles",_aldirs[(int)(double.Parse(var_index==""?"0":var_index, cul))].ToString(),"*").ToString(cul);
_alfiles.Sort(Other.GetComparar(1));
_retval_ = "0";
var fromVar=double.Parse(_retval_, cul);
var toVar=_alfiles.Count - 1;
// The loop writes its counter back into _retval_ and reads the index from it. With no files toVar
// is −1, so the loop never runs and nothing gets selected.
for (double var_counter=fromVar; var_counter<=toVar; var_counter++, _retval_ = var_counter.ToString(cul))
{
_lstfiles.Items.Add(Path.GetFileName(_alfiles[(int)(double.Parse(_retval_==""?"0":_retval_, cul))].ToString()));
}
if(_alfiles.Count>0)
{
	_lstfiles.SelectedIndex = 0;
};
return "";
}
catch (Exception exc)
{
ShowError(exc, "_getkmlfiles");
return "";
}
}
/// <summary>
/// Converts a Julian day number into calendar parts. Worked case: 2451545.0 gives n 2451545.5, f
/// 2451545, o 0.5, j 15, d 2451558, k 2453082, l 6715, h 2452653, n 14, m 1.5. That yields month 1,
/// year 2000, day 1 and hour 12, so mode "1" returns "2000/01/01 - " followed by the _hours2hhmm
/// result for 12.
/// </summary>
private string _jddatetime(string var_jdt, string var_modus) {
string _retval_ = "";
string var_col = "";
string var_d = "";
string var_e = "";
string var_Format6 = "";
string var_f = "";
string var_g = "";
string var_h = "";
string var_i = "";
string var_j = "";
string var_k = "";
string var_l = "";
string var_m = "";
string var_n = "";
string var_Format11 = "";
string var_o = "";
string var_Format8 = "";
string var_p = "";
string var_q = "";
string var_r = "";
try
{
// This writes the class field this.var_n, not the local var_n, so the shared field is changed as a
// side effect.
this.var_n = ((double.Parse(var_jdt==""?"0":var_jdt, cul) + 0.5)).ToString(cul);
var_f = (Math.Floor(double.Parse(this.var_n==""?"0":this.var_n, cul))).ToString(cul);
var_o = ((double.Parse(this.var_n==""?"0":this.var_n, cul) - double.Parse(var_f==""?"0":var_f, cul))).ToString(cul);
// Day numbers at or above 2299161 get the extra correction from var_j; smaller ones use f
// unchanged as d.
if ((double.Parse(var_f==""?"0":var_f, cul) >= 2.299161E+06))
{
var_j = (Math.Floor(((double.Parse(var_f==""?"0":var_f, cul) - 1.86721625E+06) / 36524.25))).ToString(cul);
var_d = ((double.Parse(var_f==""?"0":var_f, cul) + 1 + double.Parse(var_j==""?"0":var_j, cul) - Math.Floor((double.Parse(var_j==""?"0":var_j, cul) / 4)))).ToString(cul);
}
if ((double.Parse(var_f==""?"0":var_f, cul) < 2.299161E+06))
{
var_d = var_f;
}
var_k = (double.Parse(var_d==""?"0":var_d, cul) + 1524).ToString(cul);
var_l = (Math.Floor(((double.Parse(var_k==""?"0":var_k, cul) - 122.1) / 365.25))).ToString(cul);
var_h = (Math.Floor((365.25 * double.Parse(var_l==""?"0":var_l, cul)))).ToString(cul);
var_n = (Math.Floor(((double.Parse(var_k==""?"0":var_k, cul) - double.Parse(var_h==""?"0":var_h, cul)) / 30.6001))).ToString(cul);
var_m = ((double.Parse(var_k==""?"0":var_k, cul) - double.Parse(var_h==""?"0":var_h, cul) - Math.Floor((30.6001 * double.Parse(var_n==""?"0":var_n, cul))) + double.Parse(var_o==""?"0":var_o, cul))).ToString(cul);
// n up to 13 gives month n−1 and year l−4716; above 13 gives month n−13 and year l−4715.
if ((double.Parse(var_n==""?"0":var_n, cul) <= 13))
{
var_i = ((double.Parse(var_n==""?"0":var_n, cul) - 1)).ToString(cul);
var_g = ((double.Parse(var_l==""?"0":var_l, cul) - 4716)).ToString(cul);
}
if ((double.Parse(var_n==""?"0":var_n, cul) > 13))
{
var_i = ((double.Parse(var_n==""?"0":var_n, cul) - 13)).ToString(cul);
var_g = ((double.Parse(var_l==""?"0":var_l, cul) - 4715)).ToString(cul);
}
var_q = (Math.Floor(double.Parse(var_m==""?"0":var_m, cul))).ToString(cul);
// The fractional part of the day is turned into hours for the time modes.
var_m = (((double.Parse(var_m==""?"0":var_m, cul) - double.Parse(var_q==""?"0":var_q, cul)) * 24)).ToString(cul);
string switchexpr=var_modus;
// An empty mode falls back to the date only
if (switchexpr == "")
{
	switchexpr = "0";
}
// Mode "0" gives year/MM/DD, "1" adds the time, "2" gives MM/DD and "3" gives the time only. Any
// other mode returns an empty string.
switch (switchexpr)
{
	case "0":
	var_col = "" + var_g + "/";
	// The lower-cased format "d2" starts with 'd', so the integer branch always runs and zero-pads
	// to two digits: 3 becomes "03".
	var_Format6 = "D2".ToLower(cul);
	var_col = var_col + ((var_Format6[0] == 'd') ? ((int)(double.Parse(var_i==""?"0":var_i, cul))).ToString(var_Format6, cul) : (double.Parse(var_i==""?"0":var_i, cul)).ToString(var_Format6, cul));
	var_col = "" + var_col + "/";
	var_r = "D2".ToLower(cul);
	var_col = var_col + ((var_r[0] == 'd') ? ((int)(double.Parse(var_q==""?"0":var_q, cul))).ToString(var_r, cul) : (double.Parse(var_q==""?"0":var_q, cul)).ToString(var_r, cul));
	return var_col;
	case "1":
	var_col = "" + var_g + "/";
	var_e = "D2".ToLower(cul);
	var_col = var_col + ((var_e[0] == 'd') ? ((int)(double.Parse(var_i==""?"0":var_i, cul))).ToString(var_e, cul) : (double.Parse(var_i==""?"0":var_i, cul)).ToString(var_e, cul));
	var_col = var_col + "/";
	var_Format8 = "D2".ToLower(cul);
	var_col = var_col + ((var_Format8[0] == 'd') ? ((int)(double.Parse(var_q==""?"0":var_q, cul))).ToString(var_Format8, cul) : (double.Parse(var_q==""?"0":var_q, cul)).ToString(var_Format8, cul));
	var_col = var_col + " - " + _hours2hhmm(var_m);
	return var_col;
	case "2":
	var_Format11 = "D2".ToLower(cul);
	var_col = ((var_Format11[0] == 'd') ? ((int)(double.Parse(var_i==""?"0":var_i, cul))).ToString(var_Format11, cul) : (double.Parse(var_i==""?"0":var_i, cul)).ToString(var_Format11, cul));
	var_col = var_col + "/";
	var_p = "D2".ToLower(cul);
	var_col = var_col + ((var_p[0] == 'd') ? ((int)(double.Parse(var_q==""?"0":var_q, cul))).ToString(var_p, cul) : (double.Parse(var_q==""?"0":var_q, cul)).ToString(var_p, cul));
	return var_col;
	case "3":
	var_col = _hours2hhmm(var_m);
	return var_col;
}
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_jddatetime");
return "";
}
}
/// <summary>
/// Fills indexes 0 to 3 of var_posfix, which must already hold at least four elements.
/// </summary>
private string _fillgpsarrays() {
string _retval_ = "";
try
{
((string[])var_posfix)[0] = "NO FIX";
((string[])var_posfix)[1] = "GPS SPS";
((string[])var_posfix)[2] = "DGPS SPS";
((string[])var_posfix)[3] = "DGPS PPS";
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_fillgpsarrays");
return _retval_;
}
}
private string _mnuimperial_click() {
string _retval_ = "";
try
{
_mnumetric.Checked = false;
_mnuimperial.Checked = true;
// var_metric "1" marks imperial units, and the metric menu item is unchecked to match.
var_metric = "1";
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_mnuimperial_click");
return _retval_;
}
}
private string _mnugpssetting_click() {
string _retval_ = "";
try
{
_buttsetting_click();
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_mnugpssetting_click");
return _retval_;
}
}
/// <summary>
/// Sorts the default view ascending on the first column's mapping name, fills _cmbweather from it,
/// selects the first item and saves the table to weather.csv with a comma separator.
/// </summary>
private string _reloadweathercombo() {
string _retval_ = "";
try
{
_tblwea.dataTable.DefaultView.Sort = _tblwea.TableStyles[0].GridColumnStyles[0].MappingName + " ASC";
_cmbweather.Items.Clear();
_retval_ = "0";
var fromVar=double.Parse(_retval_, cul);
var toVar=_tblwea.dataTable.DefaultView.Count - 1;
for (double var_counter=fromVar; var_counter<=toVar; var_counter++, _retval_ = var_counter.ToString(cul))
{
_cmbweather.Items.Add((string)_tblwea.GetCell(_tblwea.TableStyles[0].GridColumnStyles[0].MappingName, (int)(double.Parse(_retval_==""?"0":_retval_, cul)),true));
}
// With an empty table this assignment throws, the catch reports it, and the CSV is then not saved.
_cmbweather.SelectedIndex = 0;
_tblwea.SaveCSV("weather.csv", ","[0], false);
return "";
}
catch (Exception exc)
{
ShowError(exc, "_reloadweathercombo");
return "";
}
}
/// <summary>
/// Applies the spherical law of cosines to latitudes gb0 and gb1 and longitudes gl0 and gl1;
/// Math.Sin and Math.Cos take radians.
/// </summary>
private string _angdist(string var_gl0, string var_gb0, string var_gl1, string var_gb1) {
string _retval_ = "";
try
{
_retval_ = (Math.Sin(double.Parse(var_gb0==""?"0":var_gb0, cul)) * Math.Sin(double.Parse(var_gb1==""?"0":var_gb1, cul)) + Math.Cos(double.Parse(var_gb0==""?"0":var_gb0, cul)) * Math.Cos(double.Parse(var_gb1==""?"0":var_gb1, cul)) * Math.Cos((double.Parse(var_gl1==""?"0":var_gl1, cul) - double.Parse(var_gl0==""?"0":var_gl0, cul)))).ToString(cul);
// Only values strictly between −1 and 1 go to Acos. Identical points give exactly 1, and a rounded
// result at ±1 or beyond returns "0".
if ((double.Parse(_retval_==""?"0":_retval_, cul) < 1) && (double.Parse(_retval_==""?"0":_retval_, cul) > -1))
{
_retval_ = (Math.Acos(double.Parse(_retval_==""?"0":_retval_, cul)) * double.Parse(var_rad==""?"0":var_rad, cul)).ToString(cul);
// The angle, scaled by var_rad, is multiplied by var_pi2 × 6378137 / 360 and floored to whole
// units. If var_rad converts to degrees and var_pi2 is 2π, this is the arc length in meters on a
// sphere of radius 6378137 m.
_retval_ = (Math.Floor((double.Parse(var_pi2==""?"0":var_pi2, cul) * 6.378137E+06 * double.Parse(_retval_==""?"0":_retval_, cul) / 360))).ToString(cul);
}
else
{
_retval_ = "0";
}
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_angdist");
return "";
}
}
/// <summary>
/// Only the selected value is used, parsed as a number and truncated to an int for the serial bit
/// rate. The index is ignored, and non-numeric text ends in ShowError.
/// </summary>
private string _cmbgpsrate_selectionchanged(string var_index, string var_value) {
string _retval_ = "";
try
{
_serial1.BitRate = (int)(double.Parse(var_value==""?"0":var_value, cul));
return _retval_;
}
catch (Exception exc)
{
ShowError(exc, "_cmbgpsrate_selectionchanged");
return _retval_;
}
}
}}
