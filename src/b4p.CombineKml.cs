/*
 * Saves the GPS settings file and, from menu and button handlers, loads moon phase images, opens
 * the lightning and GPS forms, writes each GPS fix to three open log streams, merges a folder of
 * KML files into one, and computes rise, transit and set values. Streams live in the shared
 * htStreams table under short keys such as "x1", "p1" and "c1" to "c4", and each is closed and
 * removed after use. Most methods catch their own exceptions, report them through ShowError and
 * return an empty string. _gpsgethdop and _buttcombine_click instead re-enter themselves once
 * through an error counter and localVars, so their recovery branch runs in place of ShowError.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace Telnorel
{
public partial class b4p {

/// <summary>
/// Writes twelve setting lines followed by twenty "0" lines, so readers of gps.ini can expect a
/// fixed number of lines, one value per line.
/// </summary>
string _savegpsinifile()
{
 string functionReturnValue = "";
 try {
 // The false argument opens gps.ini for overwriting rather than appending, so each save replaces
 // the whole file.
 htStreams.Add("x1",new CStreamWriter(Path.Combine(b4pdir, "gps.ini"),false,Encoding.UTF8));
 ((StreamWriter)htStreams["x1"]).WriteLine(_cmbgpsport.SelectedIndex.ToString(cul));
 ((StreamWriter)htStreams["x1"]).WriteLine(_cmbgpsrate.SelectedIndex.ToString(cul));
 ((StreamWriter)htStreams["x1"]).WriteLine(var_metric);
 ((StreamWriter)htStreams["x1"]).WriteLine(_txtzt.Text);
 ((StreamWriter)htStreams["x1"]).WriteLine(var_sv);
 ((StreamWriter)htStreams["x1"]).WriteLine(_txtauthor.Text);
 ((StreamWriter)htStreams["x1"]).WriteLine(var_goo);
 ((StreamWriter)htStreams["x1"]).WriteLine(_chkampm.Checked.ToString(cul).ToLower(cul));
 ((StreamWriter)htStreams["x1"]).WriteLine(_cmbweather.SelectedIndex.ToString(cul));
 ((StreamWriter)htStreams["x1"]).WriteLine(_txtdocument.Text);
 ((StreamWriter)htStreams["x1"]).WriteLine(_chktokyo.Checked.ToString(cul).ToLower(cul));
 ((StreamWriter)htStreams["x1"]).WriteLine(_txtserver.Text);
 for (double i =1d; i <= 20; i++){
 ((StreamWriter)htStreams["x1"]).WriteLine("0");
} 
 // Closing and removing "x1" lets a later save add the same key again.
 if (htStreams.Contains("x1")) {((IStream)htStreams["x1"]).Close();htStreams.Remove("x1");System.GC.Collect();}
 return "";
 } catch (Exception exc) { ShowError(exc, "_savegpsinifile");return functionReturnValue;}
}

/// <summary>
/// Pulls HDOP and fix quality out of the first $GPGGA sentence in var_gga into var_hdopval and
/// var_quality, and returns an empty string.
/// </summary>
private string _gpsgethdop(string var_gga)
{
 string functionReturnValue = "";
 string k = ""; string l = ""; string a2 = ""; string t = ""; string u = ""; int i = 0;
 try {
 // On an exception after i is set, the catch block saves the locals, sets err_gpsgethdop to 1 and
 // calls this method again, which lands here, clears the counter and returns "", leaving the
 // output fields as they were.
 if (err_gpsgethdop > 0)
 {
 u = localVars[4];
 t = localVars[3];
 a2 = localVars[2];
 l = localVars[1];
 k = localVars[0];
 if (err_gpsgethdop == 1) {err_gpsgethdop = 0; return "";}
 }
 i = 1;
 k = var_gga.IndexOf("$GPGGA",0).ToString(cul);
 // The search for "*" starts six characters after "$GPGGA". If "$GPGGA" is missing, k is -1 and
 // the search starts at 5, but the check below then skips parsing.
 u = var_gga.IndexOf("*",(int)((k == ""? 0 : double.Parse(k,cul))+6)).ToString(cul);
 if (!(CompareEqual(k, (-1d).ToString(cul)) || CompareEqual(u, (-1d).ToString(cul))))
 {
 // Keeps the text from "$GPGGA" up to, but not including, the "*" checksum marker.
 var_gga = Other.SubString(var_gga, (int)(k == ""? 0 : double.Parse(k,cul)), (int)((u == ""? 0 : double.Parse(u,cul))-(k == ""? 0 : double.Parse(k,cul))));
 var_words = var_gga.Split(",".ToCharArray());
 // In "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,..." field 6 is "1" and field 8 is
 // "0.9".
 var_hdopval = ((string[])var_words)[8];
 t = ((string[])var_words)[6];
 // The fix-quality field indexes var_posfix. An empty field selects entry 0, and an index past the
 // array's end throws and goes to the recovery path.
 var_quality = ((string[])var_posfix)[(int)double.Parse(t == ""? "0" : t,cul)];
 }
 return "";
 } catch (Exception exc) { if (i>0) { lastError=exc; err_gpsgethdop=i;localVars=new string[]{k,l,a2,t,u};return _gpsgethdop(var_gga);}  ShowError(exc, "_gpsgethdop");return functionReturnValue;}
}

/// <summary>
/// Turns var_x times var_rad divided by 15 into a "MMmSSs" string. The whole part is dropped, so
/// only the fractional part is shown as two-digit minutes and seconds.
/// </summary>
private string _degreetime(string var_x)
{
 string functionReturnValue = "";
 string h = ""; string m = ""; string v = ""; string x = ""; string e2 = ""; string c = "";
 try {
 h = ((var_x == ""? 0 : double.Parse(var_x,cul))*(var_rad == ""? 0 : double.Parse(var_rad,cul))/15).ToString(cul);
 v = Math.Floor(h == ""? 0 : double.Parse(h,cul)).ToString(cul);
 // Multiplying by 59.9999 instead of 60 biases the result down. For h = 2.5, x is 29.99995, giving
 // 29 minutes, and m is about 59.997, giving 59 seconds, so the result is "29m59s".
 x = (((h == ""? 0 : double.Parse(h,cul))-(v == ""? 0 : double.Parse(v,cul)))*59.9999).ToString(cul);
 m = (((x == ""? 0 : double.Parse(x,cul))-Math.Floor(x == ""? 0 : double.Parse(x,cul)))*59.9999).ToString(cul);
 // "D2" is lowercased to "d2", whose first character is always 'd', so both parts are formatted as
 // zero-padded two-digit integers.
 if((c = "D2".ToLower(cul))[0] =='d') functionReturnValue = ((int)Math.Floor(x == ""? 0 : double.Parse(x,cul)))
 .ToString(c,cul) ; else functionReturnValue = Math.Floor(x == ""? 0 : double.Parse(x,cul)).ToString(c,cul) ; functionReturnValue = functionReturnValue + "m" + (( e2="D2".ToLower(cul))[0]=='d'?((int)Math.Floor(m == ""? 0 : double.Parse(m,cul))).ToString(e2,cul) : Math.Floor(m == ""? 0 : double.Parse(m,cul)).ToString(e2,cul)) + "s";
 return functionReturnValue;
 } catch (Exception exc) { ShowError(exc, "_degreetime");return functionReturnValue;}
}

 /// <summary>
 /// Shows the moon form, then reloads the phase image list from moonslarge.dat. If the calendar
 /// list is still empty, it computes the calendar with "0.5".
 /// </summary>
 private string _mnumoon_click()
{
 string functionReturnValue = "";
 try {
 _frmmoon.show();
 // DoEvents lets the form paint before the slower file read.
 Application.DoEvents();
 _ilphase.Clear();
 // OpenOrCreate creates an empty file if none exists, and then reading the images fails and goes
 // to the catch block, which closes "p1".
 htStreams.Add("p1",new CStreamRandom(Path.Combine(b4pdir, "moonslarge.dat"),System.IO.FileMode.OpenOrCreate,System.IO.FileAccess.ReadWrite));
 htControls.Remove("_bin");
 _bin = new BinaryFile.BinaryFile((System.IO.Stream)htStreams["p1"],true);
 htControls.Add("_bin",_bin);
 if (!CEnhancedObject.htShemotAzamim.Contains(_bin)) CEnhancedObject.htShemotAzamim.Add(_bin, "_bin"); 
 // Reads 30 images in sequence (i = 0 to 29), one per list slot, in file order.
 for (double i =0d; i <= 29; i++){
 _ilphase.Add(Other.GetBitmapFromString(_bin.RetrieveImage()));
} 
 if (htStreams.Contains("p1")) {((IStream)htStreams["p1"]).Close();htStreams.Remove("p1");System.GC.Collect();}
 if (_lv3.RowCount.ToString(cul).Equals("0"))
 {
 _computemooncalendar("0.5");
 }
 return "";
 } catch (Exception exc) { if (htStreams.Contains("p1")) {((IStream)htStreams["p1"]).Close();htStreams.Remove("p1");System.GC.Collect();} ShowError(exc, "_mnumoon_click");return functionReturnValue;}
}

 /// <summary>
 /// Sets the drawing colours to opaque black, draws the lightning picture onto the form's fore
 /// layer, creates a new _dz object and then shows the form.
 /// </summary>
 private string _mnulightning_click()
{
 string functionReturnValue = "";
 try {
 // ARGB value -16777216 is 0xFF000000, which is opaque black.
 System.Drawing.Color h = System.Drawing.Color.FromArgb(-16777216);
 transColor = h;
 foreBrush.Color = h;
 _frmlightning.ForeLayer = true;
 _frmlightning.drawImage(_frmlightning.graphics,Other.GetBitmapFromString("images\\lightning.jpg"),0,20,240,225);
 htControls.Remove("_dz");
 _dz = new dzHW.dzHW();
 htControls.Add("_dz",_dz);
 if (!CEnhancedObject.htShemotAzamim.Contains(_dz)) CEnhancedObject.htShemotAzamim.Add(_dz, "_dz"); 
 _frmlightning.show();
 return "";
 } catch (Exception exc) { ShowError(exc, "_mnulightning_click");return functionReturnValue;}
}

 /// <summary>
 /// Shows a modal reminder each time the timer fires.
 /// </summary>
 private string _timerreg_tick()
{
 string functionReturnValue = "";
 try {
 // The timer is disabled while the message box is open so that more ticks cannot stack up behind
 // it, and it is re-enabled afterwards.
 _timerreg.Enabled = "false".ToLower(cul).Equals("true".ToLower(cul));
 ((int)MessageBox.Show("Please register Chikyu.\r\nhttp://www.torvetro.example/pocket/chikyu.html"," Unregistered Software",0,MessageBoxIcon.Information,0)).ToString(cul);
 _timerreg.Enabled = "true".ToLower(cul).Equals("true".ToLower(cul));
 return "";
 } catch (Exception exc) { ShowError(exc, "_timerreg_tick");return functionReturnValue;}
}

 /// <summary>
 /// Switches the moon calendar to local noon by swapping which of the noon and midnight menu items
 /// is enabled and setting var_m_time before recomputing.
 /// </summary>
 private string _mnumoonnoon_click()
{
 string functionReturnValue = "";
 try {
 _labmoon.Text = " Moon Phases (Local Noon)";
 _mnumoonnoon.Enabled = false;
 _mnumoonmidnight.Enabled = true;
 var_m_time = "0.5";
 _computemooncalendar("1");
 return "";
 } catch (Exception exc) { ShowError(exc, "_mnumoonnoon_click");return functionReturnValue;}
}

 private string _mnuorigin_click()
{
 string functionReturnValue = "";
 try {
 _buttorigin_click();
 return "";
 } catch (Exception exc) { ShowError(exc, "_mnuorigin_click");return functionReturnValue;}
}

 private string _ni_click()
{
 string functionReturnValue = "";
 try {
 _frmgps.show();
 return "";
 } catch (Exception exc) { ShowError(exc, "_ni_click");return functionReturnValue;}
}

 private string _mnuexit_click()
{
 string functionReturnValue = "";
 try {
 // Closing the main form is preferred; CloseProgram is called only when there is no main form.
 if (mainForm != null) mainForm.Close();else CloseProgram() ; return "";
 } catch (Exception exc) { ShowError(exc, "_mnuexit_click");return functionReturnValue;}
}

/// <summary>
/// Appends one GPS fix to three streams that must already be open: a CSV line to "c2", a GPX wpt
/// element to "c3" and a GPX trkpt element to "c4". A missing stream throws and is reported by
/// ShowError.
/// </summary>
private string _writefiles()
{
 string functionReturnValue = "";
 string c = "";
 try {
 var_ggb = var_geo_lat;
 var_ggl = var_geo_lon;
 var_ggh = var_geo_alt;
 // The copied coordinates are passed to _tokyo2wgs84 only when the Tokyo datum box is checked.
 if (_chktokyo.Checked.ToString(cul).ToLower(cul) == "true")
 {
 _tokyo2wgs84(var_ggl,var_ggb);
 }
 // CSV column order is date, time, latitude, longitude, altitude, var_wpt, speed, course and
 // satellite count.
 c = new DateTime((long)(double)DateTime.Now.Ticks).ToString(dateFormat,cul) + "," + new DateTime((long)(double)DateTime.Now.Ticks).ToString(timeFormat,cul) + ",";
 c = c + var_ggb + ",";
 c = c + var_ggl + ",";
 c = c + var_ggh + ",";
 c = c + var_wpt + ",";
 c = c + _gps.SpeedOverGround + ",";
 c = c + _gps.CourseOverGround + ",";
 c = c + _gps.NumberOfSatellites;
 ((StreamWriter)htStreams["c2"]).WriteLine(c);
 c = "  <wpt lat=" + '\"'.ToString(cul) + var_ggb + '\"'.ToString(cul) + " lon=" + '\"'.ToString(cul) + var_ggl + '\"'.ToString(cul) + ">\r\n";
 c = c + "    <ele>" + var_ggh + "</ele>\r\n";
 c = c + "    <time>" + _gps2date(_gps.UTCDate) + "T" + _gps2time(_gps.UTCTime) + "Z</time>\r\n";
 // The waypoint name is the sample count plus one, so an empty var_samples gives the name "1".
 c = c + "    <name>" + (( var_samples==""? 0 : double.Parse(var_samples,cul))+1).ToString(cul) + "</name>\r\n";
 c = c + "    <sym>Dot</sym>\r\n";
 c = c + "  </wpt>";
 ((StreamWriter)htStreams["c3"]).WriteLine(c);
 // The track point repeats the waypoint's position, elevation and UTC time but has no name or
 // symbol.
 c = "  <trkpt lat=" + '\"'.ToString(cul) + var_ggb + '\"'.ToString(cul) + " lon=" + '\"'.ToString(cul) + var_ggl + '\"'.ToString(cul) + ">\r\n";
 c = c + "    <ele>" + var_ggh + "</ele>\r\n";
 c = c + "    <time>" + _gps2date(_gps.UTCDate) + "T" + _gps2time(_gps.UTCTime) + "Z</time>\r\n";
 c = c + "  </trkpt>";
 ((StreamWriter)htStreams["c4"]).WriteLine(c);
 return "";
 } catch (Exception exc) { ShowError(exc, "_writefiles");return functionReturnValue;}
}

/// <summary>
/// Merges every file in _alfiles into one KML named after the selected folder. The first file's
/// header is kept, the Placemark block of every file is copied, and the document is closed once at
/// the end.
/// </summary>
string _buttcombine_click()
{
 string functionReturnValue = "";
 string h = ""; string k = ""; string l = ""; string r = "";
 double i = 0;
 int u = 0;
 try {
 // Re-entry after a failed read or write: closes "c1", restores the cursor and reports invalid KML
 // instead of calling ShowError.
 if (err_buttcombine_click > 0)
 {
 r = localVars[3];
 l = localVars[2];
 k = localVars[1];
 h = localVars[0];
 if (err_buttcombine_click == 1)
 {
 err_buttcombine_click = 0;
 if (htStreams.Contains("c1")) {((IStream)htStreams["c1"]).Close();htStreams.Remove("c1");System.GC.Collect();}
 Cursor.Current = Cursors.Default;
 MessageBox.Show("One or more of the files to be combined is invalid KML."," Read Error",0,MessageBoxIcon.Error,0);
 return "";
 }
 }
 // Does nothing when no file is selected.
 if (_lstfiles.SelectedIndex < 0d)
 {
 return "";
 }
 if (_lstfiles.Items.Count < 2d)
 {
 MessageBox.Show("Cannot combine. There is only one file."," Chikyu",0,MessageBoxIcon.Error,0);
 return "";
 }
 // r already contains b4pdir, so when b4pdir is an absolute path, Path.Combine(b4pdir, r) returns
 // r unchanged.
 r = b4pdir + "\\combined\\" + Path.GetFileName(_aldirs[_lstdirs.SelectedIndex].ToString()) +".kml";
 if (File.Exists(Path.Combine(b4pdir, r)).ToString(cul).ToLower(cul).ToLower(cul) == "true")
 {
 // A result of 7 is DialogResult.No, which cancels before anything is written.
 if (((int)MessageBox.Show("A combined KML with document name " + Path.GetFileName(r) + " already exists. Overwrite?"," Chikyu",MessageBoxButtons.YesNo,MessageBoxIcon.Error,0)).ToString(cul) == "7")
 {
 return "";
 }
 }
 Cursor.Current = Cursors.WaitCursor;
 // Setting u makes any later exception take the invalid-KML recovery path.
 u = 1;
 // Opening with append false and closing at once empties any existing file. The stream is then
 // reopened in append mode for the writes that follow.
 htStreams.Add("c1",new CStreamWriter(Path.Combine(b4pdir, r),false,Encoding.UTF8));
 if (htStreams.Contains("c1")) {((IStream)htStreams["c1"]).Close();htStreams.Remove("c1");System.GC.Collect();}
 htStreams.Add("c1",new CStreamWriter(Path.Combine(b4pdir, r),true,Encoding.UTF8));
 i = _alfiles.Count-1d;
 for (double j= 0 ;j <= i; j ++)
 {
 htStreams.Add("c2",new CStreamReader(Path.Combine(b4pdir, _alfiles[(int)j].ToString()),Encoding.UTF8));
 k = ((StreamReader)htStreams["c2"]).ReadToEnd();
 if (htStreams.Contains("c2")) {((IStream)htStreams["c2"]).Close();htStreams.Remove("c2");System.GC.Collect();}
 Application.DoEvents();
 // Only the first file contributes the text before its first <Placemark>, so the output has a
 // single header.
 if (CompareEqual(j.ToString(cul), "0"))
 {
 h = k.IndexOf("<Placemark>",0).ToString(cul);
 ((StreamWriter)htStreams["c1"]).WriteLine(Other.SubString(k, 0, (int)(h == ""? 0 : double.Parse(h,cul))) + "\r\n");
 }
 // Line breaks are swapped for ":::" so the pattern can match the placemarks over several lines,
 // from the first <Placemark> to the last </Placemark>, and they are put back after matching.
 k = k.Replace("\r\n", ":::");
 htControls.Remove("_match1");
 _match1 = new Regex.Match();
 htControls.Add("_match1",_match1);
 if (!CEnhancedObject.htShemotAzamim.Contains(_match1)) CEnhancedObject.htShemotAzamim.Add(_match1, "_match1"); 
 htControls.Remove("_regex1");
 _regex1 = new Regex.Regex("<Placemark\\b[^>]*>(.*)</Placemark>",true ,false);
 htControls.Add("_regex1",_regex1);
 if (!CEnhancedObject.htShemotAzamim.Contains(_regex1)) CEnhancedObject.htShemotAzamim.Add(_regex1, "_regex1"); 
 _match1.Value = _regex1.Match(k);
 // The matched text, with line breaks restored, is written out. It covers the first <Placemark>
 // through the last </Placemark> of this file.
 k = _match1.String.Replace(":::", "\r\n");
 ((StreamWriter)htStreams["c1"]).WriteLine(k + "\r\n");
 };
 ((StreamWriter)htStreams["c1"]).WriteLine("</Document>\r\n</kml>");
 // The closing tags are written once after the loop, then the stream is closed.
 if (htStreams.Contains("c1")) {((IStream)htStreams["c1"]).Close();htStreams.Remove("c1");System.GC.Collect();}
 MessageBox.Show("All KML files in " + Path.GetFileName(_aldirs[_lstdirs.SelectedIndex].ToString()) + " combined to a single overlay as " + r," Chikyu",0,MessageBoxIcon.Information,0);
 Cursor.Current = Cursors.Default;
 return "";
 } catch (Exception exc) { if (u>0) { lastError=exc; err_buttcombine_click=u;localVars=new string[]{h,k,l,r};return _buttcombine_click();}  ShowError(exc, "_buttcombine_click");return functionReturnValue;}
}

/// <summary>
/// From var_rb, declination var_de, refraction var_rf and altitude var_al, fills var_lrt, var_ltt
/// and var_lst with rise, transit and set times, and var_lra and var_lsa with rise and set
/// azimuths.
/// </summary>
private string _riseset(string var_rb,string var_de,string var_rf,string var_al)
{
 string functionReturnValue = "";
 string h = ""; string k = ""; string l = ""; string r = ""; string u = ""; string i = "";
 try {
 r = (Math.Sin(var_de == ""? 0 : double.Parse(var_de,cul))/Math.Cos(var_gb == ""? 0 : double.Parse(var_gb,cul))).ToString(cul);
 // Acos is only defined for values from -1 to 1. Beyond 0.99 every output is set to "0", which
 // callers must treat as no rise and no set.
 if ((Math.Abs(r == ""? 0 : double.Parse(r,cul)) > 0.99) )
 { var_lrt = "0";
 var_lst = "0";
 var_ltt = "0";
 var_lra = "0";
 var_lsa = "0";
 return "";
 }
 u = (((var_rf == ""? 0 : double.Parse(var_rf,cul)) + 0.585556 + 0.03534 * Math.Sqrt(var_al == ""? 0 : double.Parse(var_al,cul))) / (var_rad == ""? 0 : double.Parse(var_rad,cul))).ToString(cul);
 // The set azimuth mirrors the rise azimuth about 360, so a rise azimuth of 60 gives a set azimuth
 // of 300.
 var_lra = (Math.Acos(r == ""? 0 : double.Parse(r,cul)) * (var_rad == ""? 0 : double.Parse(var_rad,cul))).ToString(cul);
 var_lsa = (360 - Math.Acos(r == ""? 0 : double.Parse(r,cul)) * (var_rad == ""? 0 : double.Parse(var_rad,cul))).ToString(cul);
 h = ((var_rb == ""? 0 : double.Parse(var_rb,cul)) * (var_rad == ""? 0 : double.Parse(var_rad,cul))/15).ToString(cul);
 k = (0 - (var_gl == ""? 0 : double.Parse(var_gl,cul)) * (var_rad == ""? 0 : double.Parse(var_rad,cul))/15).ToString(cul);
 i = (0 - Math.Tan(var_gb == ""? 0 : double.Parse(var_gb,cul)) * Math.Tan(var_de == ""? 0 : double.Parse(var_de,cul)) - Math.Sin(u == ""? 0 : double.Parse(u,cul)) / Math.Cos(var_de == ""? 0 : double.Parse(var_de,cul)) / Math.Cos(var_gb == ""? 0 : double.Parse(var_gb,cul))).ToString(cul);
 // i is the half-arc from rise to transit in hours, obtained from the Acos result through var_rad
 // and 15.
 i = (Math.Acos(i == ""? 0 : double.Parse(i,cul)) * (var_rad == ""? 0 : double.Parse(var_rad,cul)) / 15).ToString(cul);
 l = _hrs((6.697374558 + 2400.051336 * (var_t == ""? 0 : double.Parse(var_t,cul)) + 0.000025862 * (var_t == ""? 0 : double.Parse(var_t,cul)) * (var_t == ""? 0 : double.Parse(var_t,cul))).ToString(cul));
 var_lrt = (24 + (h == ""? 0 : double.Parse(h,cul)) - (i == ""? 0 : double.Parse(i,cul))).ToString(cul);
 var_lrt = ((var_lrt == ""? 0 : double.Parse(var_lrt,cul)) + (k == ""? 0 : double.Parse(k,cul))).ToString(cul);
 // The factor 0.9972695663 converts sidereal hours to solar hours, and l is the sidereal term
 // built from var_t.
 var_lrt = (((var_lrt == ""? 0 : double.Parse(var_lrt,cul)) - (l == ""? 0 : double.Parse(l,cul))) * 0.9972695663).ToString(cul);
 var_lrt = _hrs(((var_lrt == ""? 0 : double.Parse(var_lrt,cul)) + (var_zt == ""? 0 : double.Parse(var_zt,cul)) + (var_sv == ""? 0 : double.Parse(var_sv,cul))).ToString(cul));
 var_lst = ((h == ""? 0 : double.Parse(h,cul)) + (i == ""? 0 : double.Parse(i,cul))).ToString(cul);
 var_lst = ((var_lst == ""? 0 : double.Parse(var_lst,cul)) + (k == ""? 0 : double.Parse(k,cul))).ToString(cul);
 var_lst = (((var_lst == ""? 0 : double.Parse(var_lst,cul)) - (l == ""? 0 : double.Parse(l,cul))) * 0.9972695663).ToString(cul);
 var_lst = _hrs(((var_lst == ""? 0 : double.Parse(var_lst,cul)) + (var_zt == ""? 0 : double.Parse(var_zt,cul)) + (var_sv == ""? 0 : double.Parse(var_sv,cul))).ToString(cul));
 // When the rise time is later than the set time, the set falls on the next day. For rise 22 and
 // set 6, the transit is (6 - (24 - 22)) / 2 = 2. Otherwise, for rise 6 and set 18, it is 6 + (18
 // - 6) / 2 = 12.
 if ((var_lrt == ""? 0 : double.Parse(var_lrt,cul)) > (var_lst == ""? 0 : double.Parse(var_lst,cul)))
 {
 var_ltt = _hrs((((var_lst == ""? 0 : double.Parse(var_lst,cul)) - (24 - (var_lrt == ""? 0 : double.Parse(var_lrt,cul))))/2).ToString(cul));
 }
 else
 {
 var_ltt = _hrs(((var_lrt == ""? 0 : double.Parse(var_lrt,cul)) + ((var_lst == ""? 0 : double.Parse(var_lst,cul)) - (var_lrt == ""? 0 : double.Parse(var_lrt,cul)))/2).ToString(cul));
 }
 return "";
 } catch (Exception exc) { ShowError(exc, "_riseset");return functionReturnValue;}
}
}
}
