/*
 * Draws the compass screen on each timer tick and handles several small menu, list and form events
 * that share the class's string-typed var_ fields. The tick handler draws a course line plus
 * course, speed and altitude digits as bitmaps, then runs the sun and moon routines in a fixed
 * order. Each routine leaves results in shared fields (var_raz, var_dez, var_az, var_ho, var_lrt,
 * var_lst and others) that the next one reads, so _juliandate must come first. _scangps searches
 * the registry driver list for a GPS serial port. The weather close handler saves the weather text
 * to a file through the shared htStreams table.
 */
using System;
using System.Drawing;
using System.IO;

namespace Telnorel {
  public partial class b4p {
    private string _timer5_tick() {
      string var_daylength = "";
      string var_decm = "";
      string var_coursefmt = "";
      string var_dezin = "";
      string var_lonin = "";
      string var_value = "";
      string var_altitudem_d_d = "";
      string var_temp2 = "";
      string var_temp = "";
      string var_color = "";
      string var_speedfmt = "";
      string var_vi = "";
      string var_negaltfmt = "";
      string var_altfmt = "";
      int err_var = 0;
      try {
        // Re-entry path used by the catch block: a non-zero err_timer5_tick means an earlier call
        // failed after err_var was set. The locals are restored from localVars in the same order
        // they were saved, then the flag is cleared and the call returns without redrawing.
        if (err_timer5_tick > 0) {
          var_altfmt = localVars[13];
          var_negaltfmt = localVars[12];
          var_vi = localVars[11];
          var_speedfmt = localVars[10];
          var_color = localVars[9];
          var_temp = localVars[8];
          var_temp2 = localVars[7];
          var_altitudem_d_d = localVars[6];
          var_value = localVars[5];
          var_lonin = localVars[4];
          var_dezin = localVars[3];
          var_coursefmt = localVars[2];
          var_decm = localVars[1];
          var_daylength = localVars[0];
          if (err_timer5_tick == 1) {
            err_timer5_tick = 0;
            return "";
          }
        }
    // var_vi scales speed and var_decm scales altitude. Both are chosen by var_metric, where "0"
    // picks the first value of each pair.
    if (CompareEqual(var_metric, "0")) {
    var_vi = "1.852";
    }
    else {
    var_vi = "1.151";
    }
    if (CompareEqual(var_metric, "0")) {
    var_decm = "1";
    }
    else {
    var_decm = "3.281";
    }

            // The background image is redrawn first so that every line, digit and marker below is
            // painted over a fresh compass face each tick.
            _frmcompass.drawImage(_frmcompass.graphics, Other.GetBitmapFromString(@"images\circle.gif"), 0, 0);
    // With no signal, the stored var_ogn_lat/var_ogn_lon replace the position and all course,
    // speed and altitude drawing is skipped. The sun and moon parts still run.
    if (_signallost("0") == "true") {
    var_gb = var_ogn_lat;
    var_gl = var_ogn_lon;
    }
    else {
    // A non-numeric course becomes "0" so the double.Parse calls below cannot throw on it.
    var_value = _gps.CourseOverGround;
    if (Other.IsNumber(var_value) == "false") {
    var_value = "0";
    }
    // Course degrees are divided by var_rad to give radians, and the needle end lies 55 px from
    // the centre (120,71). For example, course 90 gives sin=1 and cos=0, so the end is (175,71);
    // course 0 gives (120,16), straight up.
    var_dezin = (120d + (Math.Sin(((var_value == "" ? 0d : double.Parse(var_value, cul))/(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*55d)).ToString(cul);
    var_lonin = (71d - (Math.Cos(((var_value == "" ? 0d : double.Parse(var_value, cul))/(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*55d)).ToString(cul);
    _frmcompass.line(_frmcompass.graphics, 120, 71, (int)(var_dezin == "" ? 0d : double.Parse(var_dezin, cul)), (int)(var_lonin == "" ? 0d : double.Parse(var_lonin, cul)), Color.FromArgb(-1), false, false);
    // "D3" lowercases to "d3", so the first character is always 'd' and the integer branch runs.
    // The course is floored and zero-padded to three characters, so 7.9 becomes "007".
    var_coursefmt = "D3".ToLower(cul);
    if (var_coursefmt[0] != 'd') {
    var_value = Math.Floor((var_value == "" ? 0d : double.Parse(var_value, cul))).ToString(var_coursefmt, cul);
    }
    else {
    var_value = ((int)Math.Floor((var_value == "" ? 0d : double.Parse(var_value, cul)))).ToString(var_coursefmt, cul);
    }
    var_temp = "0";
    double lastCourseDigit = 2d;
    double courseDigit = double.Parse(var_temp, cul);
    // The loop draws characters 0 to 2 of the padded string. Each character is parsed as a digit
    // and used to index _ilblue, and the images go at x = 165, 185 and 205 with a 19 px width,
    // between y 125 and 150.
    while (courseDigit <= lastCourseDigit) {
    _frmcompass.drawImage(_frmcompass.graphics, Other.GetBitmapFromString(_ilblue[(int)double.Parse(Other.SubString(var_value,(int)(var_temp == "" ? 0d : double.Parse(var_temp, cul)), 1), cul)]), (int)(165d+((var_temp == "" ? 0d : double.Parse(var_temp, cul))*20d)), 125, (int)(165d+((var_temp == "" ? 0d : double.Parse(var_temp, cul))*20d)+19d), 150);
    courseDigit = courseDigit + 1;
    var_temp = courseDigit.ToString(cul);
    }
    var_value = _gps.SpeedOverGround;
    if (Other.IsNumber(var_value) == "false") {
    var_value = "0";
    }
    // The speed is multiplied by var_vi, floored and padded to three digits, in the same way as
    // the course. For example, 12.5 × 1.852 = 23.15 becomes "023".
    var_speedfmt = "D3".ToLower(cul);
    if (var_speedfmt[0] != 'd') {
    var_value = Math.Floor(((var_value == "" ? 0d : double.Parse(var_value, cul))*(var_vi == "" ? 0d : double.Parse(var_vi, cul)))).ToString(var_speedfmt, cul);
    }
    else {
    var_value = ((int)Math.Floor(((var_value == "" ? 0d : double.Parse(var_value, cul))*(var_vi == "" ? 0d : double.Parse(var_vi, cul))))).ToString(var_speedfmt, cul);
    }
    var_temp = "0";
    double lastSpeedDigit = 2d;
    double speedDigit = double.Parse(var_temp, cul);
    // The three speed digits come from _ilorange and are larger. They sit at x = 75, 105 and 135,
    // are 29 px wide and span y 160–198.
    while (speedDigit <= lastSpeedDigit) {
    _frmcompass.drawImage(_frmcompass.graphics, Other.GetBitmapFromString(_ilorange[(int)double.Parse(Other.SubString(var_value,(int)(var_temp == "" ? 0d : double.Parse(var_temp, cul)), 1), cul)]), (int)(75d+((var_temp == "" ? 0d : double.Parse(var_temp, cul))*30d)), 160, (int)(75d+((var_temp == "" ? 0d : double.Parse(var_temp, cul))*30d)+29d), 198);
    speedDigit = speedDigit + 1;
    var_temp = speedDigit.ToString(cul);
    }
    var_value = var_geo_alt;
    // Altitude zero or above is padded to four digits, and drawing starts at character 0. For
    // example, 123.6 × 1 becomes "0123", drawn at x = 7, 27, 47 and 67.
    if ((var_value == "" ? 0d : double.Parse(var_value, cul)) >= 0d) {
    var_altfmt = "D4".ToLower(cul);
    if (var_altfmt[0] != 'd') {
    var_value = Math.Floor(((var_value == "" ? 0d : double.Parse(var_value, cul))*(var_decm == "" ? 0d : double.Parse(var_decm, cul)))).ToString(var_altfmt, cul);
    }
    else {
    var_value = ((int)Math.Floor(((var_value == "" ? 0d : double.Parse(var_value, cul))*(var_decm == "" ? 0d : double.Parse(var_decm, cul))))).ToString(var_altfmt, cul);
    }
    var_temp2 = "0";
    }
    else {
    // A negative value formatted with "d3" keeps its minus sign, so -45 becomes "-045".
    // _ilgreen[10] is drawn in the first slot, and var_temp2 = "1" makes the loop skip the '-'
    // character and draw characters 1 to 3 at x = 27, 47 and 67.
    var_negaltfmt = "D3".ToLower(cul);
    if (var_negaltfmt[0] != 'd') {
    var_value = Math.Floor(((var_value == "" ? 0d : double.Parse(var_value, cul))*(var_decm == "" ? 0d : double.Parse(var_decm, cul)))).ToString(var_negaltfmt, cul);
    }
    else {
    var_value = ((int)Math.Floor(((var_value == "" ? 0d : double.Parse(var_value, cul))*(var_decm == "" ? 0d : double.Parse(var_decm, cul))))).ToString(var_negaltfmt, cul);
    }
    _frmcompass.drawImage(_frmcompass.graphics, Other.GetBitmapFromString(_ilgreen[10]), 7, 125);
    var_temp2 = "1";
    }
    var_temp = var_temp2;
    double lastAltitudeDigit = 3d;
    double altitudeDigit = double.Parse(var_temp, cul);
    while (altitudeDigit <= lastAltitudeDigit) {
    _frmcompass.drawImage(_frmcompass.graphics, Other.GetBitmapFromString(_ilgreen[(int)double.Parse(Other.SubString(var_value,(int)(var_temp == "" ? 0d : double.Parse(var_temp, cul)), 1), cul)]), (int)(7d+((var_temp == "" ? 0d : double.Parse(var_temp, cul))*20d)), 125, (int)(7d+((var_temp == "" ? 0d : double.Parse(var_temp, cul))*20d)+19d), 150);
    altitudeDigit = altitudeDigit + 1;
    var_temp = altitudeDigit.ToString(cul);
    }
    }
        // From here on, an exception takes the save-and-re-enter path in the catch block instead
        // of ShowError.
        err_var = 1;
    // The current tick count starts the chain. _sunposition, _ecliptic2equator and _azimuth each
    // read the shared fields set by the step before.
    _juliandate(DateTime.Now.Ticks.ToString(cul));
    _sunposition();
    _ecliptic2equator(var_l_sun, var_b_sun);
    _azimuth(var_raz, var_dez);
    // Rise and set come from two _riseset calls that differ only in the sign of the horizon term,
    // which is 0.8334 × var_r_sun. Rise is taken from var_lrt after the first call and set from
    // var_lst after the second.
    _riseset(var_raz, var_dez, (0d-(0.8334*(var_r_sun == "" ? 0d : double.Parse(var_r_sun, cul)))).ToString(cul), Math.Abs((var_geo_alt == "" ? 0d : double.Parse(var_geo_alt, cul))).ToString(cul));
    var_s_rise = var_lrt;
    _riseset(var_raz, var_dez, ((0.8334*(var_r_sun == "" ? 0d : double.Parse(var_r_sun, cul)))).ToString(cul), Math.Abs((var_geo_alt == "" ? 0d : double.Parse(var_geo_alt, cul))).ToString(cul));
    var_s_set = var_lst;
    // Transit is the midpoint of rise and set, passed through _hrs. For example, rise 6.5 and set
    // 18.0 give 6.5 + 11.5/2 = 12.25.
    var_ltt = _hrs(((var_s_rise == "" ? 0d : double.Parse(var_s_rise, cul))+(((var_s_set == "" ? 0d : double.Parse(var_s_set, cul))-(var_s_rise == "" ? 0d : double.Parse(var_s_rise, cul)))/2d)).ToString(cul));
    var_s_tran = var_ltt;
    var_s_az = var_az;
    var_s_ho = var_ho;
    var_s_dez = var_dez;
    // Two 50 px lines from the centre mark the angles var_lra and var_lsa. They are in degrees
    // because, like the course, they are divided by var_rad.
    var_dezin = (120d + (Math.Sin(((var_lra == "" ? 0d : double.Parse(var_lra, cul))/(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*50d)).ToString(cul);
    var_lonin = (71d - (Math.Cos(((var_lra == "" ? 0d : double.Parse(var_lra, cul))/(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*50d)).ToString(cul);
    _frmcompass.line(_frmcompass.graphics, 120, 71, (int)(var_dezin == "" ? 0d : double.Parse(var_dezin, cul)), (int)(var_lonin == "" ? 0d : double.Parse(var_lonin, cul)), Color.FromArgb(-10496), false, false);
    var_dezin = (120d + (Math.Sin(((var_lsa == "" ? 0d : double.Parse(var_lsa, cul))/(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*50d)).ToString(cul);
    var_lonin = (71d - (Math.Cos(((var_lsa == "" ? 0d : double.Parse(var_lsa, cul))/(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*50d)).ToString(cul);
    _frmcompass.line(_frmcompass.graphics, 120, 71, (int)(var_dezin == "" ? 0d : double.Parse(var_dezin, cul)), (int)(var_lonin == "" ? 0d : double.Parse(var_lonin, cul)), Color.FromArgb(-10496), false, false);
    // Above the horizon, the marker's distance from the centre is (90 − altitude°) × 56 / 90. That
    // puts 90° at the centre, 45° at 28 px and 0° at the 56 px rim. A sun at or below the horizon
    // is fixed on the rim and drawn in a different colour.
    if ((var_s_ho == "" ? 0d : double.Parse(var_s_ho, cul)) > 0d) {
    var_color = "-256";
    var_altitudem_d_d = (((90d-((var_s_ho == "" ? 0d : double.Parse(var_s_ho, cul))*(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*56d)/90d).ToString(cul);
    }
    else {
    var_color = "-65536";
    var_altitudem_d_d = "56";
    }
    // Day length in hours is 2·acos(−tan(var_gb)·tan(var_s_dez))·var_rad/15, with both angles used
    // as radians. When the product is 0, acos gives π/2, so the result is 2 × 90 / 15 = 12 h. The
    // second label below shows 24 minus this value.
    var_daylength = (2d * (Math.Acos((0d-(Math.Tan((var_gb == "" ? 0d : double.Parse(var_gb, cul))) * Math.Tan((var_s_dez == "" ? 0d : double.Parse(var_s_dez, cul)))))) * (var_rad == "" ? 0d : double.Parse(var_rad, cul))) / 15d).ToString(cul);
    // var_s_az goes straight into Sin and Cos without dividing by var_rad, so it is already in
    // radians, unlike the course.
    var_dezin = (120d+(Math.Sin((var_s_az == "" ? 0d : double.Parse(var_s_az, cul))) * (var_altitudem_d_d == "" ? 0d : double.Parse(var_altitudem_d_d, cul)))).ToString(cul);
    var_lonin = (71d-(Math.Cos((var_s_az == "" ? 0d : double.Parse(var_s_az, cul))) * (var_altitudem_d_d == "" ? 0d : double.Parse(var_altitudem_d_d, cul)))).ToString(cul);
    _frmcompass.circle(_frmcompass.graphics, (int)(var_dezin == "" ? 0d : double.Parse(var_dezin, cul)), (int)(var_lonin == "" ? 0d : double.Parse(var_lonin, cul)), 7, Color.FromArgb((int)(var_color == "" ? 0d : double.Parse(var_color, cul))), true);
    _frmcompass.drawString(_frmcompass.graphics, _hours2hhmm(var_s_set), 9d, 18, 59, 400, 400, Color.FromArgb(-1));
    _frmcompass.drawString(_frmcompass.graphics, _hours2hhmm((24d - (var_daylength == "" ? 0d : double.Parse(var_daylength, cul))).ToString(cul)), 9d, 18, 72, 400, 400, Color.FromArgb(-16776961));
    _frmcompass.drawString(_frmcompass.graphics, _hours2hhmm(var_s_rise), 9d, 192, 59, 400, 400, Color.FromArgb(-1));
    _frmcompass.drawString(_frmcompass.graphics, _hours2hhmm(var_daylength), 9d, 192, 72, 400, 400, Color.FromArgb(-256));
    _frmcompass.drawString(_frmcompass.graphics, _hours2hhmm(var_s_tran), 9d, 104, 139, 400, 400, Color.FromArgb(-1));
    _moonposition();
    _ecliptic2equator(var_l_moon, var_b_moon);
    _azimuth(var_raz, var_dez);
    // The moon uses a single _riseset call with a fixed "0.8334" horizon. All of its fields are
    // copied right away because later routine calls overwrite the shared var_az, var_ho and
    // var_dez.
    _riseset(var_raz, var_dez, "0.8334", Math.Abs((var_geo_alt == "" ? 0d : double.Parse(var_geo_alt, cul))).ToString(cul));
    var_m_az = var_az;
    var_m_ho = var_ho;
    var_m_dez = var_dez;
    var_m_rise = var_lrt;
    var_m_set = var_lst;
    var_m_tran = var_ltt;
    // The moon marker uses the same altitude-to-radius rule as the sun. It has its own
    // above-horizon and below-horizon colours.
    if ((var_ho == "" ? 0d : double.Parse(var_ho, cul)) > 0d) {
    var_color = "-1";
    var_altitudem_d_d = (((90d-((var_ho == "" ? 0d : double.Parse(var_ho, cul))*(var_rad == "" ? 0d : double.Parse(var_rad, cul))))*56d)/90d).ToString(cul);
    }
    else {
    var_color = "-8093052";
    var_altitudem_d_d = "56";
    }
    var_dezin = (120d+(Math.Sin((var_az == "" ? 0d : double.Parse(var_az, cul))) * (var_altitudem_d_d == "" ? 0d : double.Parse(var_altitudem_d_d, cul)))).ToString(cul);
    var_lonin = (71d-(Math.Cos((var_az == "" ? 0d : double.Parse(var_az, cul))) * (var_altitudem_d_d == "" ? 0d : double.Parse(var_altitudem_d_d, cul)))).ToString(cul);
    _frmcompass.circle(_frmcompass.graphics, (int)(var_dezin == "" ? 0d : double.Parse(var_dezin, cul)), (int)(var_lonin == "" ? 0d : double.Parse(var_lonin, cul)), 7, Color.FromArgb((int)(var_color == "" ? 0d : double.Parse(var_color, cul))), true);
    // The floored var_mage picks the phase image from _imagelist1 for the moon button.
    _buttcompmoon.MyBitmap = Other.GetBitmapFromString(_imagelist1[(int)Math.Floor((var_mage == "" ? 0d : double.Parse(var_mage, cul)))]);
        return "";
      }
      catch (Exception e) {
        // Only errors raised after the astronomy part began are saved. All fourteen locals go into
        // localVars, err_timer5_tick is set to 1 and the method calls itself. That call restores
        // the locals, sees the flag is 1, clears it and returns "".
        if (err_var > 0) {
        lastError = e;
        err_timer5_tick = err_var;
        localVars = new string[] { var_daylength, var_decm, var_coursefmt, var_dezin, var_lonin, var_value, var_altitudem_d_d, var_temp2, var_temp, var_color, var_speedfmt, var_vi, var_negaltfmt, var_altfmt };
        return _timer5_tick();
        }
        else {
        ShowError(e, "_timer5_tick");
        }
        return "";
      }
    }
    private string _scangps() {
      string var_name = "";
      string var_value = "";
      string var_b = "";
      string var_i = "";
      string var_re = "";
      try {
        // The root key is selected before GetSubKeyNames, because the relative paths below are
        // resolved against it.
        _reg.RootKey((uint)0x80000002);
        var_subkeys = _reg.GetSubKeyNames(@"Drivers\Active");
        var_re = "0";
        double lastSubkeyIndex = ((Array)var_subkeys).GetLength(0) - 1;
        double subkeyIndex = double.Parse(var_re, cul);
        // Each subkey under Drivers\Active is checked. Only the first value named "Name" in a
        // subkey is looked at, because the break below leaves the inner loop right after that
        // match and moves on to the next subkey.
        while (subkeyIndex <= lastSubkeyIndex) {
        var_b = ((string[])var_subkeys)[(int)double.Parse(var_re, cul)];
        var_values = _reg.GetValueNames(@"Drivers\Active\"+var_b);
        var_i = "0";
        double lastValueIndex = ((Array)var_values).GetLength(0) - 1d;
        double valueIndex = double.Parse(var_i, cul);
        while (valueIndex <= lastValueIndex) {
        var_name = ((string[])var_values)[(int)double.Parse(var_i, cul)];
        if (CompareEqual(var_name == null ? "" : var_name, "Name")) {
        var_b = ((string[])var_subkeys)[(int)double.Parse(var_re, cul)];
        var_value = Other.GetStringFromObject(_reg.GetValue(@"Drivers\Active\"+var_b, "Name"));
        // A "Name" value starting with "COM" counts only if its PnpId, uppercased, contains "GPS"
        // or the other marker string. The IndexOf results are compared as strings against "-1".
        if (Other.SubString(var_value, 0, 3) == "COM") {
        var_b = ((string[])var_subkeys)[(int)double.Parse(var_re, cul)];
        var_pnpid = Other.GetStringFromObject(_reg.GetValue(@"Drivers\Active\"+var_b, "PnpId"));
        if (var_pnpid.ToUpper(cul).IndexOf("GPS", 0).ToString(cul) != (-1d).ToString(cul) || var_pnpid.ToUpper(cul).IndexOf("CF_CARD-GENERIC-DDEA", 0).ToString(cul) != (-1d).ToString(cul)) {
        // The result is the single character after "COM", so "COM4:" gives "4". The method returns
        // "" when no subkey matches or when an error is reported.
        return Other.SubString(var_value, 3, 1);
        }
        }
        break;
        }
        valueIndex = valueIndex + 1;
        var_i = valueIndex.ToString(cul);
        }
        subkeyIndex = subkeyIndex + 1;
        var_re = subkeyIndex.ToString(cul);
        }
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_scangps");
        return "";
      }
    }
    private string _mnuweather_click() {
      try {
        _buttweather_click();
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_mnuweather_click");
        return "";
      }
    }
    private string _mnugoogle_click() {
      try {
        _frmsavegoogle.show();
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_mnugoogle_click");
        return "";
      }
    }
    private string _buttweawunderground_click() {
      try {
        Other.Shell(var_browser, "http://mobile.wunderground.com");
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_buttweawunderground_click");
        return "";
      }
    }
    private string _frmgpsraw_close() {
      try {
        var_raw = "0";
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_frmgpsraw_close");
        return "";
      }
    }
    private string _txtwptname_gotfocus() {
      try {
        // Resets the waypoint combo to its first entry each time the name box gains focus.
        _cmbwptname.SelectedIndex = 0;
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_txtwptname_gotfocus");
        return "";
      }
    }
    private string _mnubacklight_click() {
      try {
        // bool.ToString gives "True" or "False", so the result is lowercased to keep var_backlight
        // as "true" or "false" for the comparisons below and for bool.Parse.
        var_backlight = (!(var_backlight.ToLower(cul) == "true")).ToString(cul).ToLower(cul);
        if (var_backlight.ToLower(cul) == "true") {
        _hard.BackLightOn();
        }
        else {
        _hard.BackLightNormal();
        }
        _mnubacklight.Checked = bool.Parse(var_backlight.ToLower(cul));
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_mnubacklight_click");
        return "";
      }
    }
    private string _lv3_selectionchanged() {
      string var_x = "";
      string var_a = "";
      string var_timetemp = "";
      string var_trand = "";
      string var_xx = "";
      string var_ddd = "";
      try {
        _showmoonphaseimage(_lv3.Cellget("Age [d]", _lv3.SelectedRow));
        // Lowercasing and then replacing m with M gives "yyyy/MM/dd". That is stored in the shared
        // dateFormat before the row's Day text is parsed.
        var_timetemp = "yyyy/mm/dd".ToLower(cul).Replace("m", "M");
        dateFormat = var_timetemp;
        var_ddd = _lv3.Cellget("Day", _lv3.SelectedRow);
        var_trand = Other.DateTimeParse(var_ddd, dateFormat).ToString(cul);
        // The parsed day is used as a tick count, like DateTime.Now.Ticks in the timer. Adding
        // var_m_time × 864000000000 (ticks per day) offsets it by var_m_time days.
        _juliandate(((var_trand == "" ? 0d : double.Parse(var_trand, cul))+((var_m_time == "" ? 0d : double.Parse(var_m_time, cul))*864000000000d)).ToString(cul));
        _sunposition();
        _moonposition();
        _ecliptic2equator(var_l_moon, var_b_moon);
        _azimuth(var_raz, var_dez);
        _frmmoon.drawString(_frmmoon.graphics, "Altitude", 8d, 5, 25, 400, 400, Color.FromArgb(-3750970));
        var_timetemp = "N2".ToLower(cul);
        var_xx = var_timetemp;
        // "n2" does not end in 'd', so the double branch runs. Altitude in radians times var_rad
        // is shown in degrees with two decimals, so 0.5236 rad becomes about 30.00°.
        _frmmoon.drawString(_frmmoon.graphics, (var_timetemp[var_timetemp.Length - 1] != 'd' ? ((var_ho == "" ? 0d : double.Parse(var_ho, cul)) * (var_rad == "" ? 0d : double.Parse(var_rad, cul))).ToString(var_xx, cul) : ((int)((var_ho == "" ? 0d : double.Parse(var_ho, cul)) * (var_rad == "" ? 0d : double.Parse(var_rad, cul)))).ToString(var_xx, cul))+'°'.ToString(cul), 9d, 5, 36, 400, 400, Color.FromArgb(-10496));
        _frmmoon.drawString(_frmmoon.graphics, "Azimuth", 8d, 5, 51, 400, 400, Color.FromArgb(-3750970));
        var_timetemp = "N2".ToLower(cul);
        var_a = var_timetemp;
        _frmmoon.drawString(_frmmoon.graphics, (var_timetemp[var_timetemp.Length - 1] != 'd' ? ((var_az == "" ? 0d : double.Parse(var_az, cul)) * (var_rad == "" ? 0d : double.Parse(var_rad, cul))).ToString(var_a, cul) : ((int)((var_az == "" ? 0d : double.Parse(var_az, cul)) * (var_rad == "" ? 0d : double.Parse(var_rad, cul)))).ToString(var_a, cul))+'°'.ToString(cul), 9d, 5, 62, 400, 400, Color.FromArgb(-10496));
        _frmmoon.drawString(_frmmoon.graphics, "Magnitude", 8d, 5, 77, 400, 400, Color.FromArgb(-3750970));
        var_timetemp = "N2".ToLower(cul);
        var_x = var_timetemp;
        _frmmoon.drawString(_frmmoon.graphics, (var_timetemp[var_timetemp.Length - 1] != 'd' ? double.Parse(_magnitudemoon(), cul).ToString(var_x, cul) : ((int)double.Parse(_magnitudemoon(), cul)).ToString(var_x, cul)), 9d, 5, 88, 400, 400, Color.FromArgb(-10496));
        _frmmoon.drawString(_frmmoon.graphics, "Distance", 8d, 5, 103, 400, 400, Color.FromArgb(-3750970));
        var_timetemp = "N0".ToLower(cul);
        var_ddd = var_timetemp;
        // "n0" shows the distance as a whole number with group separators from cul, followed by
        // "km".
        _frmmoon.drawString(_frmmoon.graphics, (var_timetemp[var_timetemp.Length - 1] != 'd' ? (var_r_moon == "" ? 0d : double.Parse(var_r_moon, cul)).ToString(var_ddd, cul) : ((int)(var_r_moon == "" ? 0d : double.Parse(var_r_moon, cul))).ToString(var_ddd, cul))+"km", 9d, 5, 114, 400, 400, Color.FromArgb(-10496));
        return "";
      }
      catch (Exception e) {
        ShowError(e, "_lv3_selectionchanged");
        return "";
      }
    }
    private string _frmweather_close() {
      try {
        // If the location panel is open, closing only hides it, and cancelClose keeps the form
        // open. The weather text is still saved in this case.
        if (_panwealoc.Visible.ToString(cul).ToLower(cul) == "true") {
        _panwealoc.Visible = false;
        _frmweather.cancelClose = true;
        }
        // The file is overwritten (append false) in UTF-8 under the key "c1". Hashtable.Add throws
        // on a duplicate key, so "c1" must be removed again once the file is closed.
        htStreams.Add("c1", new CStreamWriter(Path.Combine(b4pdir, "lastweather.txt"), false, System.Text.Encoding.UTF8));
        ((StreamWriter)htStreams["c1"]).WriteLine(_txtweadata.Text);
        if (htStreams.Contains("c1")) {
        ((IStream)htStreams["c1"]).Close();
        htStreams.Remove("c1");
        GC.Collect();
        }
        return "";
      }
      catch (Exception e) {
        // If writing failed, the stream is closed and its key removed here as well, so a later
        // close can add "c1" again.
        if (htStreams.Contains("c1")) {
        ((IStream)htStreams["c1"]).Close();
        htStreams.Remove("c1");
        GC.Collect();
        }
        ShowError(e, "_frmweather_close");
        return "";
      }
    }
  }
}
