/*
 * Decodes incoming GPS data for display, computes the date and angle values that astronomical
 * routines read, and handles several menu, button and check-box events of the form. Almost all
 * state lives in string fields that are parsed with the culture `cul`, and an empty string counts
 * as 0. `_gps_gpsdecoded` sets `var_gl` and the `var_geo_*` fields. `_juliandate` reads `var_gl`
 * and sets `var_jd`, which `_sunlongitude` then reads. Methods that set `_step` use an `err_*`
 * flag: on a failure they record it and call themselves again, and that second call returns at
 * once without calling `ShowError`.
 */
namespace Telnorel {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class b4p
    {

        /// <summary>
        /// Reads `var_jd` from `_juliandate`, so that method must run first. Stores the result in
        /// `var_l_sun` and always returns "". A non-empty field that does not parse throws, and
        /// `ShowError` reports it. When `var_rad` is empty or zero, the double divisions give
        /// Infinity or NaN instead of throwing.
        /// </summary>
        string _sunlongitude()
        {
            string _result = "";

            string var_jdp, var_g, var_ec;
            var_jdp = "";
            var_g = "";
            var_ec = "";



            try
            {
                // Subtracts 2451545, adds 0.00074074 and divides by 36525. Example: a `var_jd` of
                // 2488070 gives (2488070 - 2451545 + 0.00074074) / 36525, about 1.00000002.
                var_jdp = Convert.ToString((((var_jd == "" ? 0d : double.Parse(var_jd, cul)) - 2451545 + 0.00074074) / 36525), cul);

                // Evaluates a polynomial in `var_jdp` in degrees, then divides it by `var_rad`.
                // The result is only provisional, because the equation term is added to it further
                // down.
                var_l_sun = Convert.ToString((((280.46645 + (36000.76983 * (var_jdp == "" ? 0d : double.Parse(var_jdp, cul)))) + (0.0003032 * ((var_jdp == "" ? 0d : double.Parse(var_jdp, cul)) * new DDouble(2d)))) / (var_rad == "" ? 0d : double.Parse(var_rad, cul))), cul);

                // `var_g` is divided by `var_rad` here and then passed to `Math.Sin`, which takes
                // radians. That is why it gets no further conversion in the next step.
                var_g = Convert.ToString((((357.5291 + (35999.0503 * (var_jdp == "" ? 0d : double.Parse(var_jdp, cul))) - (0.0001559 * ((var_jdp == "" ? 0d : double.Parse(var_jdp, cul)) * new DDouble(2d))) - (0.00000048 * ((var_jdp == "" ? 0d : double.Parse(var_jdp, cul)) * new DDouble(3d)))) / (var_rad == "" ? 0d : double.Parse(var_rad, cul)))), cul);

                // Sums three sine terms of `var_g`, `2*var_g` and `3*var_g`, whose coefficients
                // shrink with `var_jdp`, and divides the sum by `var_rad`. This puts it in the
                // same unit as `var_l_sun`.
                var_ec = Convert.ToString(((((1.9146 - (0.004817 * (var_jdp == "" ? 0d : double.Parse(var_jdp, cul))) - (0.000014 * ((var_jdp == "" ? 0d : double.Parse(var_jdp, cul)) * new DDouble(2d)))) * Math.Sin(var_g == "" ? 0d : double.Parse(var_g, cul))) + ((0.019993 - 0.000101 * (var_jdp == "" ? 0d : double.Parse(var_jdp, cul))) * Math.Sin((double)2 * (var_g == "" ? 0d : double.Parse(var_g, cul)))) + (0.00029 * Math.Sin((double)3 * (var_g == "" ? 0d : double.Parse(var_g, cul))))) / (var_rad == "" ? 0d : double.Parse(var_rad, cul))), cul);


                // Adds the equation term to the provisional value, so this line must run after
                // both `var_l_sun` and `var_ec` have been set above.
                var_l_sun = Convert.ToString((var_l_sun == "" ? 0d : double.Parse(var_l_sun, cul)) + (var_ec == "" ? 0d : double.Parse(var_ec, cul)), cul);


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_sunlongitude"); }
            return _result;
        }

        /// <summary>
        /// Treats `var_x` as a DateTime tick count and turns it into `var_jd`, `var_t`, `var_ep`
        /// and `var_sl`. It uses the zone fields `var_zt` and `var_sv` and the longitude `var_gl`.
        /// It always returns "". A tick count outside the DateTime range throws, and `ShowError`
        /// reports it.
        /// </summary>
        string _juliandate(string var_x)
        {
            string _result = "";

            string var_tg, var_t1, var_jd0;
            var_tg = "";
            var_t1 = "";
            var_jd0 = "";



            // Worked example for `var_tg`: at 14:30:00 local time with `var_zt` = 1 and `var_sv` =
            // 0, the value is (14 - 1 + 30/60) * 15 = 202.5.
            try
            {
                // Hour minus the zone offset (var_zt) and var_sv, plus minutes/60 and
                // seconds/3600, times 15 gives the UT time of day in degrees, one hour being 15
                // degrees. _ang brings it into 0-360, so that it counts from the midnight of the
                // UT date (var_jd0) where the local date differs from it.
                var_tg = _ang(Convert.ToString(((new System.DateTime((long)(var_x == "" ? 0d : double.Parse(var_x, cul))).Hour - ((var_zt == "" ? 0d : double.Parse(var_zt, cul)) + (var_sv == "" ? 0d : double.Parse(var_sv, cul)))) + ((new System.DateTime((long)(var_x == "" ? 0d : double.Parse(var_x, cul))).Minute) / (double)60) + ((new System.DateTime((long)(var_x == "" ? 0d : double.Parse(var_x, cul))).Second) / (double)3600)) * 15, cul));

                // var_x is a tick count: 864000000000 ticks make one day, and 1721425.5 is the
                // Julian date of tick zero. Example: a count of 864000000000 gives 1721426.5
                // before the zone correction. Subtracting (var_zt + var_sv)/24 turns local time
                // into UT, so both must be in hours.
                var_jd = Convert.ToString((((var_x == "" ? 0d : double.Parse(var_x, cul)) / 864000000000) + 1721425.5 - (((var_zt == "" ? 0d : double.Parse(var_zt, cul)) + (var_sv == "" ? 0d : double.Parse(var_sv, cul))) / 24)), cul);

                // Same formula as `var_jdp` in `_sunlongitude`, applied to the `var_jd` just
                // computed.
                var_t = Convert.ToString((((var_jd == "" ? 0d : double.Parse(var_jd, cul)) - 2451545 + 0.00074074) / 36525), cul);

                // Rounds `var_jd` down to the nearest value ending in .5. Example: 2451545.3 gives
                // 2451544.5, and 2451545.7 gives 2451545.5.
                var_t1 = Convert.ToString(((Math.Floor((var_jd == "" ? 0d : double.Parse(var_jd, cul)) - 0.5)) + 0.5), cul);

                // Unlike `var_t`, this has no 0.00074074 term. Example: a `var_t1` of 2451545.5
                // gives 0.5 / 36525.
                var_jd0 = Convert.ToString((((var_t1 == "" ? 0d : double.Parse(var_t1, cul)) - 2451545) / 36525), cul);

                // A cubic in `var_t` divided by `var_rad`. Each use of `var_t` is parsed again
                // from the string field.
                var_ep = Convert.ToString((((23.4392911 - (0.0130041 * (var_t == "" ? 0d : double.Parse(var_t, cul))) - (0.000000163888 * (var_t == "" ? 0d : double.Parse(var_t, cul)) * (var_t == "" ? 0d : double.Parse(var_t, cul))) + (0.000000503611 * (var_t == "" ? 0d : double.Parse(var_t, cul)) * (var_t == "" ? 0d : double.Parse(var_t, cul)) * (var_t == "" ? 0d : double.Parse(var_t, cul)))) / (var_rad == "" ? 0d : double.Parse(var_rad, cul)))), cul);

                // A cubic in `var_jd0` that gives an angle in degrees. It is not yet reduced and
                // still lacks the time-of-day part.
                var_sl = Convert.ToString((100.46061837 + (36000.770053608 * (var_jd0 == "" ? 0d : double.Parse(var_jd0, cul))) + (0.000387933 * (var_jd0 == "" ? 0d : double.Parse(var_jd0, cul)) * (var_jd0 == "" ? 0d : double.Parse(var_jd0, cul))) - ((var_jd0 == "" ? 0d : double.Parse(var_jd0, cul)) * (var_jd0 == "" ? 0d : double.Parse(var_jd0, cul)) * (var_jd0 == "" ? 0d : double.Parse(var_jd0, cul)) / 38710000)), cul);


                // Adds the UT time-of-day angle scaled by 1.00273790935 and wraps the sum with
                // `_ang`. Example: a `var_tg` of 90 adds 90.2464.
                var_sl = _ang(Convert.ToString((((var_sl == "" ? 0d : double.Parse(var_sl, cul))) + (var_tg == "" ? 0d : double.Parse(var_tg, cul)) * 1.00273790935), cul));


                // Divides by `var_rad` before adding `var_gl`, because `_gps_gpsdecoded` stores
                // `var_gl` already divided by `var_rad`. `_pai` then reduces the sum.
                var_sl = _pai(Convert.ToString((((var_sl == "" ? 0d : double.Parse(var_sl, cul))) / (var_rad == "" ? 0d : double.Parse(var_rad, cul)) + (var_gl == "" ? 0d : double.Parse(var_gl, cul))), cul));


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_juliandate"); }
            return _result;
        }

        /// <summary>
        /// Handles each decoded GPS update. When `var_raw` is "0" it draws a text summary onto
        /// `_frmgps` and updates the distances. Otherwise it rebuilds the list view `_lv1`. If an
        /// exception occurs after `_step` is set, the rest of the update is dropped without a
        /// message.
        /// </summary>
        string _gps_gpsdecoded()
        {
            string _result = "";

            int _step = 0;
            string var_newlon, var_info, var_time;
            var_newlon = "";
            var_info = "";
            var_time = "";




            try
            {
                // This branch is taken only on the retry call. Because `_step` only ever becomes
                // 1, the flag is 1, so the saved locals are restored, the flag is cleared and the
                // method returns "". If `localVars` holds fewer than three entries, the exception
                // is reported by `ShowError` because `_step` is still 0.
                if (err_gps_gpsdecoded > 0)
                {
                    var_time = localVars[2];
                    var_info = localVars[1];
                    var_newlon = localVars[0];
                    if (err_gps_gpsdecoded == 1)
                    {
                        err_gps_gpsdecoded = 0;
                        return _result;
                    }
                }
                // From here on, any exception is routed to the silent retry in the catch block
                // instead of `ShowError`.
                _step = 1;

                if ((CompareEqual(var_raw, "0")))
                {
                    // Position fields and distances change only while this check returns "false".
                    // Otherwise just the antenna icon changes.
                    if ((_signallost("0") == "false"))
                    {
                        // These fields keep the last good fix. `_meanaverage` later reads them.
                        var_geo_lat = Convert.ToString(_gps.DecimalLatitude, cul);
                        var_geo_lon = Convert.ToString(_gps.DecimalLongitude, cul);
                        var_geo_alt = _gps.Altitude;

                        _imgsat.MyBitmap = this.Other.GetBitmapFromString("ant-on.gif");
                        // The "n0" format shows the satellite count with no decimals. Example: "7"
                        // shows as "7". A count that does not parse throws and ends the update.
                        _imgsat.Text = double.Parse(_gps.NumberOfSatellites, cul).ToString("N0".ToLower(cul), cul);
                        var_time = "Time: " + _gps2time(_gps.UTCTime) + " UTC" + "\r\n";


                        var_time = var_time + "Latitude: " + _gps.LatitudeHemisphere + " " + _gps2degrees(var_geo_lat) + "\r\n";


                        var_time = var_time + "Longitude: " + _gps.LongitudeHemisphere + " " + _gps2degrees(var_geo_lon) + "\r\n";


                        var_time = var_time + "Altitude: " + var_geo_alt + " m" + "\r\n";


                        // `var_new_lon` and `var_new_lat` are divided by `var_rad` before
                        // `_angdist` gets them, and `var_gl` is copied from them. `_juliandate`
                        // adds `var_gl` after its own division by `var_rad`.
                        var_new_lon = Convert.ToString((var_geo_lon == "" ? 0d : double.Parse(var_geo_lon, cul)) / (var_rad == "" ? 0d : double.Parse(var_rad, cul)), cul);

                        var_new_lat = Convert.ToString((var_geo_lat == "" ? 0d : double.Parse(var_geo_lat, cul)) / (var_rad == "" ? 0d : double.Parse(var_rad, cul)), cul);

                        var_gb = var_new_lat;
                        var_gl = var_new_lon;

                        // Distance from the fixed origin `var_ogn_lon`/`var_ogn_lat` to the
                        // current fix.
                        var_ogn_distance = _angdist(var_ogn_lon, var_ogn_lat, var_new_lon, var_new_lat);

                        var_time = var_time + "Straight distance: " + var_ogn_distance + " m" + "\r\n";


                        // Leg since the previous update. It must be computed before
                        // `var_last_lon`/`var_last_lat` are overwritten at the end of this branch,
                        // otherwise the leg would always be zero.
                        var_new_wdist = _angdist(var_last_lon, var_last_lat, var_new_lon, var_new_lat);

                        // Running total of the legs. An empty `var_wdist` starts at 0.
                        var_wdist = Convert.ToString((var_wdist == "" ? 0d : double.Parse(var_wdist, cul)) + (var_new_wdist == "" ? 0d : double.Parse(var_new_wdist, cul)), cul);

                        var_time = var_time + "Way distance: " + var_wdist + " m";

                        // Redraws the 240x136 background first so that the previous text is
                        // covered, then writes the text in opaque black at (15,15).
                        _frmgps.drawImage(_frmgps.graphics, this.Other.GetBitmapFromString("images\\screen.jpg"), 0, 0, 240, 136);
                        _frmgps.drawString(_frmgps.graphics, var_time, 11.0, 15, 15, 400, 400, Color.FromArgb(unchecked((int)0xFF000000)));

                        // Saves this fix as the start point of the next leg.
                        var_last_lon = var_new_lon;
                        var_last_lat = var_new_lat;

                    }
                    else
                    {

                        _imgsat.MyBitmap = this.Other.GetBitmapFromString("ant-off.gif");
                    }


                }
                else
                {
                    // Clears the list so each update shows only the current rows. The single
                    // `var_data` array is refilled before each `AddRow`.
                    _lv1.RemoveAllRows();

                    ((string[])var_data)[0] = "Status: ";
                    ((string[])var_data)[1] = _gps.Status;

                    _lv1.AddRow((string[])var_data);

                    ((string[])var_data)[0] = "Satellites: ";
                    ((string[])var_data)[1] = _gps.NumberOfSatellites;

                    _lv1.AddRow((string[])var_data);


                    // Status and satellite rows are always listed. The remaining rows appear only
                    // while this check returns "false".
                    if ((_signallost("0") == "false"))
                    {

                        ((string[])var_data)[0] = "Quality:";
                        ((string[])var_data)[1] = var_quality;

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "HDOP:";
                        ((string[])var_data)[1] = var_hdopval;

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "UTC Date:";
                        ((string[])var_data)[1] = _gps.UTCDate;

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "UTC Time:";
                        ((string[])var_data)[1] = _gps.UTCTime;

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "GPS Lat:";
                        ((string[])var_data)[1] = _gps.LatitudeHemisphere + " " + _gps.Latitude;

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "GPS Lon:";
                        ((string[])var_data)[1] = _gps.LongitudeHemisphere + " " + _gps.Longitude;

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "Decimal Lat:";
                        ((string[])var_data)[1] = _gps.LatitudeHemisphere + " " + Convert.ToString(_gps.DecimalLatitude, cul);

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "Decimal Lon:";
                        ((string[])var_data)[1] = _gps.LongitudeHemisphere + " " + Convert.ToString(_gps.DecimalLongitude, cul);

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "Sexagesimal Lat:";
                        ((string[])var_data)[1] = _gps.LatitudeHemisphere + " " + _gps2degrees(Convert.ToString(_gps.DecimalLatitude, cul));

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "Sexagesimal Lon:";
                        ((string[])var_data)[1] = _gps.LongitudeHemisphere + " " + _gps2degrees(Convert.ToString(_gps.DecimalLongitude, cul));

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "Speed:";
                        ((string[])var_data)[1] = (double.Parse(_gps.SpeedOverGround, cul) * 1.852).ToString("F0".ToLower(cul), cul) + "km/h";

                        // The speed row above multiplies `SpeedOverGround` by 1.852 and formats it
                        // with "f0". Example: 10 gives 18.52, shown as "19km/h".
                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "Course:";
                        ((string[])var_data)[1] = _gps.CourseOverGround + "°";

                        _lv1.AddRow((string[])var_data);

                        ((string[])var_data)[0] = "Altitude:";
                        ((string[])var_data)[1] = _gps.Altitude + "m";

                        _lv1.AddRow((string[])var_data);

                    }
                }
                return _result;


            }
            catch (Exception exc)
            {
                // This check sends failures after `_step` = 1 to the silent retry and earlier ones
                // to `ShowError`. The retry stores the exception in `lastError` and saves the
                // locals in the order that the restore at the top reads back.
                if (_step > 0)
                {
                    lastError = exc;
                    err_gps_gpsdecoded = _step;
                    localVars = new[] { var_newlon, var_info, var_time };
                    return _gps_gpsdecoded();
                }
                ShowError(exc, "_gps_gpsdecoded");
                return _result;
            }

        }

        /// <summary>
        /// Adds a weather location only when both `_txtaddloc` and `_txtaddcode` are non-empty. In
        /// either case it then clears and hides the add controls and disables this button.
        /// </summary>
        string _buttweadone_click()
        {
            string _result = "";




            try
            {
                // The double negation reduces to: `_txtaddloc.Text` is not "" and
                // `_txtaddcode.Text` is not "".
                if (!(!(_txtaddloc.Text != "") || !(_txtaddcode.Text != "")))
                {
                    _tblwea.AddRow(
                        _txtaddloc.Text,
                    	_txtaddcode.Text
                    );
                    // Rebuilds the combo so the row just added to `_tblwea` can be picked.
                    _reloadweathercombo();
                }

                _txtaddloc.Text = "";

                _txtaddcode.Text = "";

                _txtaddloc.Visible = false;

                _txtaddcode.Visible = false;

                _labloc.Visible = false;

                _labcode.Visible = false;

                _buttweadone.Enabled = false;


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_buttweadone_click"); }
            return _result;
        }

        /// <summary>
        /// Passes latitude first and longitude second to `ChangeDatum`, which is the reverse of
        /// this method's parameter order. The ellipsoid and shift values follow as literals. The
        /// converted pair goes into `var_ggb` (index 0) and `var_ggl` (index 1). The method returns
        /// "" and writes the result only to these fields.
        /// </summary>
        string _tokyo2wgs84(string var_lg, string var_lt)
        {
            string _result = "";




            try
            {
                var_utm = _converter.ChangeDatum((double)(var_lt == "" ? 0d : double.Parse(var_lt, cul)), (double)(var_lg == "" ? 0d : double.Parse(var_lg, cul)), 6377397.155, 0.003342773182174806, 6378137, 0.0033528106647474805, -147, 506, 687);

                var_ggb = Convert.ToString(((double[])var_utm)[0], cul);
                var_ggl = Convert.ToString(((double[])var_utm)[1], cul);


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_tokyo2wgs84"); }
            return _result;
        }

        /// <summary>
        /// Calls `ShowTodayScreen` on `_hard`; any exception goes to `ShowError`.
        /// </summary>
        string _mnuminimize_click()
        {
            string _result = "";




            try
            {
                _hard.ShowTodayScreen();


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_mnuminimize_click"); }
            return _result;
        }

        /// <summary>
        /// Toggles `_serial1` open or closed. The retry call that follows a failure shows the "port
        /// in use" message. Any exception after `_step` = 1 leads to that message, not only one
        /// from opening the port.
        /// </summary>
        string _buttopengps_click()
        {
            string _result = "";

            int _step = 0;




            try
            {
                if (err_buttopengps_click > 0)
                {
                    if (err_buttopengps_click == 1)
                    {
                        err_buttopengps_click = 0;
                        MessageBox.Show("The selected port is in use or otherwise not available.", " GPS Port", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return _result;
                    }
                }
                _step = 1;

                // If opening the port throws, none of the display or timer changes below happen.
                _serial1.PortOpen = !_serial1.PortOpen;


                _frmgps.drawImage(_frmgps.graphics, this.Other.GetBitmapFromString("images\\screen.jpg"), 0, 0, 240, 136);
                // `bool.ToString` gives "False", so it is lowercased before being compared with
                // "false".
                if ((_serial1.PortOpen.ToString(cul).ToLower(cul) == "false"))
                {
                    _timer1.Enabled = false;

                    _frmgps.drawString(_frmgps.graphics, "GPS OFF", 10.0, 20, 15, 400, 400, Color.FromArgb(unchecked((int)0xFF000000)));

                    _buttopengps.MyBitmap = this.Other.GetBitmapFromString("key-off.gif");
                    _imgsat.MyBitmap = this.Other.GetBitmapFromString("ant-off.gif");
                    _imgsat.Text = "";
                    // Replaces the GPS decoder with a fresh instance. The old instance is removed
                    // from both tables, and the new one is registered there under "_gps" and wired
                    // to `MetapelEruim`. The next session therefore starts without the old decoder
                    // object.
                    htControls.Remove("_gps");
                    CEnhancedObject.htShemotAzamim.Remove(_gps);
                    _gps = new DecodeGPS.GPS();
                    htControls.Add("_gps", _gps);
                    if (!CEnhancedObject.htShemotAzamim.Contains(_gps)) CEnhancedObject.htShemotAzamim.Add(_gps, "_gps"); _gps.GPSDecoded += new EventHandler(CEnhancedObject.MetapelEruim);
                    var_gpson = "false";

                }
                else
                {

                    _buttopengps.MyBitmap = this.Other.GetBitmapFromString("key-on.gif");

                    _frmgps.drawString(_frmgps.graphics, "Acquiring data...", 10.0, 20, 15, 400, 400, Color.FromArgb(unchecked((int)0xFF000000)));

                    _timer1.Enabled = true;

                    var_gpson = "true";

                }


                // The rate, port and scan controls are enabled only while the port is closed, so
                // the port cannot be reconfigured while it is in use.
                _cmbgpsrate.Enabled = !_serial1.PortOpen;

                _cmbgpsport.Enabled = !_serial1.PortOpen;

                _buttsearchgpsport.Enabled = !_serial1.PortOpen;


                return _result;
            }
            catch (Exception exc)
            {
                if (_step > 0)
                {
                    lastError = exc;
                    err_buttopengps_click = _step;
                    localVars = new string[] { };
                    return _buttopengps_click();
                }
                ShowError(exc, "_buttopengps_click");
                return _result;
            }
        }

        /// <summary>
        /// Calls `_hard.GCCollect` and then confirms with a message box.
        /// </summary>
        string _mnugc_click()
        {
            string _result = "";




            try
            {
                _hard.GCCollect();

                MessageBox.Show("All unused resources released.", " Garbage Collection", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_mnugc_click"); }
            return _result;
        }

        /// <summary>
        /// Copies the last fix fields into `var_ggb`, `var_ggl` and `var_ggh`. When `_chktokyo` is
        /// checked, `_tokyo2wgs84` overwrites `var_ggb` and `var_ggl` in place. `var_ggh` is never
        /// converted.
        /// </summary>
        string _meanaverage()
        {
            string _result = "";




            try
            {
                var_ggb = var_geo_lat;

                var_ggl = var_geo_lon;

                var_ggh = var_geo_alt;

                if (_chktokyo.Checked.ToString(cul).ToLower(cul) == "true")
                {

                    _tokyo2wgs84(var_ggl, var_ggb);
                }


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_meanaverage"); }
            return _result;
        }
        /// <summary>
        /// When the registry "Owner" value under `var_regkey` equals `var_honyaku`, the register
        /// menu item is disabled. Otherwise `_timerreg` is started.
        /// </summary>
        string _registration()
        {
            string _result = "";

            try
            {
                if (CompareEqual(this.Other.GetStringFromObject(_reg.GetValue(var_regkey, "Owner")), var_honyaku))
                {
                    _mnuregister.Enabled = bool.Parse("false".ToLower(cul));

                    return _result;
                }


                _timerreg.Enabled = bool.Parse("true".ToLower(cul));

                return _result;
            }
            catch (Exception exc) { ShowError(exc, "_registration"); }
            return _result;
        }
        /// <summary>
        /// Runs the same handler as the compass button.
        /// </summary>
        string _mnucompass_click()
        {
            string _result = "";




            try
            {
                _buttcompass_click();


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_mnucompass_click"); }
            return _result;
        }
        /// <summary>
        /// Copies the selected `_cmbgoocom` item into `_txttitle` while checked, and clears the
        /// title when unchecked.
        /// </summary>
        string _chkset_click()
        {
            string _result = "";




            try
            {
                // An index of 0 or -1 (nothing selected) unchecks the box and leaves `_txttitle`
                // unchanged.
                if (_cmbgoocom.SelectedIndex < 1)
                {
                    _chkset.Checked = false;

                    return _result;
                }

                if (_chkset.Checked.ToString(cul).ToLower(cul) == "true")
                {

                    _txttitle.Text = _cmbgoocom.Items[(int)_cmbgoocom.SelectedIndex].ToString();

                }
                else
                {

                    _txttitle.Text = "";
                }


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_chkset_click"); }
            return _result;
        }
        string _buttsearchgpsport_click()
        {
            string _result = "";

            string var_i;
            var_i = "";



            try
            {
                // Scanning runs only when `cPPC` is "true". Any other value shows the desktop
                // message.
                if (cPPC == "true")
                {
                    var_i = _scangps();


                    // A non-positive or empty result means no receiver. A non-numeric result
                    // throws and goes to `ShowError`.
                    if (((var_i == "" ? 0d : double.Parse(var_i, cul)) > 0))
                    {
                        MessageBox.Show(var_pnpid, " GPS Scan Result", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        // Turns the port number into a combo index, matching the +1 in
                        // `_cmbgpsport_selectionchanged`. Example: port 3 selects index 2.
                        _cmbgpsport.SelectedIndex = (int)(double.Parse(_scangps(), cul) - 1);
                    }
                    else
                    {

                        MessageBox.Show("No GPS receiver detected.", " GPS Scan Result", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {

                    MessageBox.Show("Port scanning not supported on the desktop.", " GPS Scan Result", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_buttsearchgpsport_click"); }
            return _result;
        }
        /// <summary>
        /// Maps the combo index to `CommPort` as index + 1. Example: "2" gives 3, and "" gives 1.
        /// If setting the port throws, the retry call returns "" with no message, and `CommPort`
        /// keeps its old value.
        /// </summary>
        string _cmbgpsport_selectionchanged(string var_index, string var_value)
        {
            string _result = "";

            int _step = 0;




            try
            {
                if (err_cmbgpsport_selectionchanged > 0)
                {
                    if (err_cmbgpsport_selectionchanged == 1)
                    {
                        err_cmbgpsport_selectionchanged = 0;
                        return _result;
                    }
                }
                _step = 1;

                _serial1.CommPort = (int)((var_index == "" ? 0d : double.Parse(var_index, cul)) + 1);

                return _result;


            }
            catch (Exception exc)
            {
                if (_step > 0)
                {
                    lastError = exc;
                    err_cmbgpsport_selectionchanged = _step;
                    localVars = new string[] { };
                    return _cmbgpsport_selectionchanged(var_index, var_value);
                }
                ShowError(exc, "_cmbgpsport_selectionchanged");
                return _result;
            }
        }
        /// <summary>
        /// Lists the new and full moons around the current month. Each loop calls its routine with
        /// the current year, the current month, day "15" and an offset running from -1 to 4, which
        /// gives six dates each.
        /// </summary>
        string _mnunewfullmoon_click()
        {
            string _result = "";

            string var_resd, var_i, var_z;
            var_resd = "";
            var_i = "";
            var_z = "";

            string var_monat;

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


                var_resd = "New Moon: " + "\r\n";


                for (var_monat = Convert.ToString((-1), cul); double.Parse(var_monat, cul) <= (4); var_monat = ((double.Parse(var_monat, cul)) + 1).ToString(cul))
                {


                    var_i = _neumond(Convert.ToString((DateTime.Now.Year), cul), Convert.ToString((DateTime.Now.Month), cul), "15", var_monat);

                    // Adds (`var_zt` + `var_sv`)/24 days to convert UT to local time before
                    // formatting. Example: `var_zt` = 1 and `var_sv` = 1 add 2/24, about 0.0833
                    // day.
                    var_resd = var_resd + _jddatetime(Convert.ToString(((var_i == "" ? 0d : double.Parse(var_i, cul)) + ((var_zt == "" ? 0d : double.Parse(var_zt, cul)) + (var_sv == "" ? 0d : double.Parse(var_sv, cul))) / 24), cul), "1") + " LT" + "\r\n";
                }

                var_resd = var_resd + "" + "\r\n" + "Full Moon: " + "\r\n";


                for (var_monat = Convert.ToString((-1), cul); double.Parse(var_monat, cul) <= (4); var_monat = ((double.Parse(var_monat, cul)) + 1).ToString(cul))
                {


                    var_z = _vollmond(Convert.ToString((DateTime.Now.Year), cul), Convert.ToString((DateTime.Now.Month), cul), "15", var_monat);

                    // Uses the same local-time shift as the new-moon loop, applied to the
                    // `_vollmond` result.
                    var_resd = var_resd + _jddatetime(Convert.ToString(((var_z == "" ? 0d : double.Parse(var_z, cul)) + ((var_zt == "" ? 0d : double.Parse(var_zt, cul)) + (var_sv == "" ? 0d : double.Parse(var_sv, cul))) / 24), cul), "1") + " LT" + "\r\n";
                }

                // Restores the default cursor. An exception skips this line.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;


                MessageBox.Show(var_resd, " New & Full Moon", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);


                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_mnunewfullmoon_click"); }
            return _result;
        }
        /// <summary>
        /// Works like `_chkset_click`, but fills or clears `_txtgooname`. An index below 1 unchecks
        /// the box and returns without changing the text.
        /// </summary>
        string _chkfiles_click()
        {
            string _result = "";




            try
            {
                if (_cmbgoocom.SelectedIndex < 1)
                {
                    _chkfiles.Checked = false;

                    return _result;
                }

                if (_chkfiles.Checked.ToString(cul).ToLower(cul) == "true")
                {

                    _txtgooname.Text = _cmbgoocom.Items[(int)_cmbgoocom.SelectedIndex].ToString();

                }
                else
                {

                    _txtgooname.Text = "";
                }

                return _result;


            }
            catch (Exception exc) { ShowError(exc, "_chkfiles_click"); }
            return _result;
        }
    }
}
