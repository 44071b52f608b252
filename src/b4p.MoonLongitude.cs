/*
 * Computes sun and moon positions from the Julian date in var_jd, and handles several menu and
 * button events of the main form. _sunposition fills var_l_sun, var_b_sun and var_r_sun, and
 * _moonlongitude later reads var_l_sun to derive var_mage and var_ph_moon, so the sun must be
 * computed first. Values pass between methods as strings in shared fields, parsed and reformatted
 * with cul at each step. An empty string is read as zero. Each method returns an empty string and
 * hands any exception to ShowError with its own name.
 */
using System;
using System.Windows.Forms;

namespace Telnorel {
	public partial class b4p {

		/// <summary>
		/// Fills var_l_moon, var_b_moon (unless var_x is "1"), var_r_moon, var_mage, var_ph_moon
		/// and var_sd_moon from var_jd. Each series term adds amplitude * cos((rate * T + phase) /
		/// var_rad) to a running total, and the division by var_rad comes before Math.Cos, which
		/// takes radians. If var_rad is empty its divisor becomes 0, so the double division gives
		/// infinity and Math.Cos returns NaN rather than throwing.
		/// </summary>
		private string _moonlongitude(string var_x) {
try {
			string var_ang2;
			string var_temp;
			// T counts units of 36525 days from JD 2451545, with a small fixed offset added; for
			// var_jd 2451545, T is about 2.0e-8. _sunposition divides by 365.25 instead, so its T
			// is 100 times larger for the same date.
			var_temp = (((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2451545 + .00074074) / 36525).ToString(cul);

//Longitude corrections
			var_l_moon = (218.3166 + 481267.8811 * double.Parse(var_temp, cul) - 0.0015 * double.Parse(var_temp, cul) * double.Parse(var_temp, cul)).ToString(cul);
			// The mean term above and each periodic term are summed in the same degree units; only
			// the last step divides the total by var_rad and passes it to _pai.
			var_l_moon = (double.Parse(var_l_moon, cul) + 6.2888 * Math.Cos((477198.868 * double.Parse(var_temp, cul) + 44.963) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = (double.Parse(var_l_moon, cul) + 1.274 * Math.Cos((413335.35 * double.Parse(var_temp, cul) + 10.74) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = (double.Parse(var_l_moon, cul) + .6583 * Math.Cos((890534.22 * double.Parse(var_temp, cul) + 145.7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = (double.Parse(var_l_moon, cul) + .2136 * Math.Cos((954397.74 * double.Parse(var_temp, cul) + 179.93) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = (double.Parse(var_l_moon, cul) + .1851 * Math.Cos((35999.05 * double.Parse(var_temp, cul) + 87.53) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = (double.Parse(var_l_moon, cul) + .1144 * Math.Cos((966404 * double.Parse(var_temp, cul) + 276.5) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = (double.Parse(var_l_moon, cul) + .0588 * Math.Cos((63863.5 * double.Parse(var_temp, cul) + 124.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = (double.Parse(var_l_moon, cul) + .0571 * Math.Cos((377336.3 * double.Parse(var_temp, cul) + 13.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_moon = _pai((double.Parse(var_l_moon, cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul));

// When var_x is "1" the latitude series is skipped, and var_b_moon keeps whatever value it had.
// The parallax, distance and phase steps below run in either case.
if (CompareEqual(var_x, "1")) {
} else {
//Latitude corrections
				var_b_moon = (5.1281 * Math.Cos((483202.019 * double.Parse(var_temp, cul) + 3.273) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_b_moon = (double.Parse(var_b_moon, cul) + .2806 * Math.Cos((960400.89 * double.Parse(var_temp, cul) + 138.24) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_b_moon = (double.Parse(var_b_moon, cul) + .2777 * Math.Cos((6003.15 * double.Parse(var_temp, cul) + 48.31) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_b_moon = (double.Parse(var_b_moon, cul) + .1733 * Math.Cos((407332.2 * double.Parse(var_temp, cul) + 52.43) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_b_moon = (double.Parse(var_b_moon, cul) + .0554 * Math.Cos((896537.4 * double.Parse(var_temp, cul) + 104) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_b_moon = (double.Parse(var_b_moon, cul) + .0463 * Math.Cos((69866.7 * double.Parse(var_temp, cul) + 82.5) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_b_moon = (double.Parse(var_b_moon, cul) + .0326 * Math.Cos((1373736.2 * double.Parse(var_temp, cul) + 239) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_b_moon = _pai((double.Parse(var_b_moon, cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul));
}
//Parallax corrections
				var_ang2 = ".950725";
				var_ang2 = (double.Parse(var_ang2, cul) + .05182 * Math.Cos((477198.868 * double.Parse(var_temp, cul) + 134.963) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_ang2 = (double.Parse(var_ang2, cul) + .00953 * Math.Cos((413335.35 * double.Parse(var_temp, cul) + 100.74) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_ang2 = (double.Parse(var_ang2, cul) + .007842 * Math.Cos((890534.22 * double.Parse(var_temp, cul) + 235.7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_ang2 = _pai((double.Parse(var_ang2, cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul));

				// Distance is 6378.137 divided by the sine of the parallax angle, so a smaller
				// parallax gives a larger var_r_moon, in the units of that constant.
				var_r_moon = (6378.137 / Math.Sin(double.Parse(var_ang2, cul))).ToString(cul);

				// Needs _sunposition to have set var_l_sun already; an empty var_l_sun counts as
				// 0, and the difference is then the moon's longitude alone.
				var_mage = (_pai((double.Parse(var_l_moon, cul) - (var_l_sun == "" ? 0 : double.Parse(var_l_sun, cul))).ToString(cul)));
				// Acos(Cos(x)) folds any angle into 0..pi before var_rad scales it: for var_mage
				// 4.0 the result is 2*pi - 4, about 2.283, times var_rad.
				var_ph_moon = (Math.Acos(Math.Cos(double.Parse(var_mage, cul))) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				// var_mage is overwritten only after var_ph_moon has used its angle value, so
				// these two lines must stay in this order.
				var_mage = (double.Parse(var_mage, cul) / .21276871038558).ToString(cul);
				// Built from the parallax angle: scaled by .272493, by 60 and by var_rad, then
				// doubled.
				var_sd_moon = (.272493 * double.Parse(var_ang2, cul) * 60 * (var_rad == "" ? 0 : double.Parse(var_rad, cul)) * 2).ToString(cul);

				// Results leave only through the fields; the empty string is the sole return
				// value, also after an error.
				return "";
} catch( Exception e ) { ShowError(e, "_moonlongitude"); return ""; }
		}


		/// <summary>
		/// Fills var_l_sun, var_b_sun and var_r_sun from var_jd, and _moonlongitude reads var_l_sun
		/// afterwards.
		/// </summary>
		private string _sunposition() {
try {
			string var_temp;

			// T here counts units of 365.25 days from JD 2451545, so the rates below are per such
			// unit, not per 36525 days as in _moonlongitude.
			var_temp = (((var_jd == "" ? 0 : double.Parse(var_jd, cul)) - 2451545 + .00074074) / 365.25).ToString(cul);
			// Mean longitude in degrees: at T = 1 this gives 280.4603 + 360.00769 = 640.46799
			// before any correction, so the sum can exceed 360 and is left to _ang below.
			var_l_sun = (280.4603 + 360.00769 * double.Parse(var_temp, cul)).ToString(cul);
			// This first term's amplitude shrinks slightly with T (1.9146 - .00005 * T); the later
			// terms use fixed amplitudes. This series uses Math.Sin rather than the cosines of the
			// moon series.
			var_l_sun = (double.Parse(var_l_sun, cul) + (1.9146 - .00005 * double.Parse(var_temp, cul)) * Math.Sin((359.991 * double.Parse(var_temp, cul) + 357.538) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .02 * Math.Sin((719.981 * double.Parse(var_temp, cul) + 355.05) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0048 * Math.Sin((19.341 * double.Parse(var_temp, cul) + 234.95) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .002 * Math.Sin((329.64 * double.Parse(var_temp, cul) + 247.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0018 * Math.Sin((4452.67 * double.Parse(var_temp, cul) + 297.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0018 * Math.Sin((.2 * double.Parse(var_temp, cul) + 251.3) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0015 * Math.Sin((450.37 * double.Parse(var_temp, cul) + 343.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0013 * Math.Sin((225.18 * double.Parse(var_temp, cul) + 81.4) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0008 * Math.Sin((659.29 * double.Parse(var_temp, cul) + 132.5) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0007 * Math.Sin((90.38 * double.Parse(var_temp, cul) + 153.3) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0007 * Math.Sin((30.35 * double.Parse(var_temp, cul) + 206.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0006 * Math.Sin((337.18 * double.Parse(var_temp, cul) + 29.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0005 * Math.Sin((1.5 * double.Parse(var_temp, cul) + 207.4) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0005 * Math.Sin((22.81 * double.Parse(var_temp, cul) + 291.2) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0004 * Math.Sin((315.56 * double.Parse(var_temp, cul) + 234.9) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0004 * Math.Sin((299.3 * double.Parse(var_temp, cul) + 157.3) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0004 * Math.Sin((720.02 * double.Parse(var_temp, cul) + 21.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0003 * Math.Sin((1079.97 * double.Parse(var_temp, cul) + 352.5) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_l_sun = (double.Parse(var_l_sun, cul) + .0003 * Math.Sin((44.43 * double.Parse(var_temp, cul) + 329.7) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);

			// The degree sum passes through _ang and is then divided by var_rad. A negative result
			// gets var_pi2 added once, so any value down to -var_pi2 ends non-negative.
			var_l_sun = (double.Parse(_ang((var_l_sun)), cul) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
			if (double.Parse(var_l_sun, cul) < 0) {
				var_l_sun = (double.Parse(var_l_sun, cul) + (var_pi2 == "" ? 0 : double.Parse(var_pi2, cul))).ToString(cul);
}
			// Latitude is fixed at zero, and no series is computed for it.
			var_b_sun = "0";
			// This series sums the base-10 logarithm of the distance, and its first amplitude also
			// depends on T.
			var_r_sun = ((.007256 - .0000002 * double.Parse(var_temp, cul)) * Math.Sin((359.991 * double.Parse(var_temp, cul) + 267.54) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_r_sun = (double.Parse(var_r_sun, cul) + .000091 * Math.Sin((719.98 * double.Parse(var_temp, cul) + 265.1) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			// This term's argument has no T, so it adds the same amount for every date.
			var_r_sun = (double.Parse(var_r_sun, cul) + .00003 * Math.Sin(90 / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_r_sun = (double.Parse(var_r_sun, cul) + .000013 * Math.Sin((4452.67 * double.Parse(var_temp, cul) + 27.8) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_r_sun = (double.Parse(var_r_sun, cul) + .000007 * Math.Sin((450.4 * double.Parse(var_temp, cul) + 254) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			var_r_sun = (double.Parse(var_r_sun, cul) + .000007 * Math.Sin((329.6 * double.Parse(var_temp, cul) + 156) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
			// The var_r_sun series is the base-10 logarithm of the distance: 10 * new DDouble(r) is
			// Basic's 10 ^ r, the distance in AU.
			var_r_sun = (10 * new DDouble(double.Parse(var_r_sun, cul))).ToString(cul);
			return "";
} catch( Exception e ) { ShowError(e, "_sunposition"); return ""; }
		}

		/// <summary>
		/// Picks the map coordinates. When _signallost reports "true" it scales the saved origin by
		/// var_rad; otherwise it calls _meanaverage and uses whatever var_ggb and var_ggl then
		/// hold.
		/// </summary>
		private string _mnuopenge_click() {
try {
if (_signallost("0") == "true") {
				var_ggb = ((var_ogn_lat == "" ? 0 : double.Parse(var_ogn_lat, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				var_ggl = ((var_ogn_lon == "" ? 0 : double.Parse(var_ogn_lon, cul)) * (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
} else {
				_meanaverage();
}
// cPPC as the string "true" selects the shorter query form. Either way the two coordinates are
// joined by %2C, the URL-encoded comma.
if (cPPC == "true") {
					Other.Shell(var_browser, "http://maps.google.com/maps?f=q&output=html&zoom=3&q=" + var_ggb + "%2C" + var_ggl);
} else {
					Other.Shell(var_browser, "http://maps.google.com/?q=" + var_ggb + "%2C" + var_ggl + "&iwloc=addr&ie=UTF8&om=&z=15&ll=" + var_ggb + "%2C" + var_ggl);
}
				return "";
} catch( Exception e ) { ShowError(e, "_mnuopenge_click"); return ""; }
		}

		private string _mnuupdate_click() {
try {
				// Opens the fixed download address in var_browser; this method itself neither
				// downloads nor installs anything.
				Other.Shell(var_browser, "http://downloads.example/chikyu/chikyu.cab");
				return "";
} catch( Exception e ) { ShowError(e, "_mnuupdate_click"); return ""; }
		}

		private string _buttcompass_click() {
try {
// Without a signal the user must confirm the rough-compass warning, and answering No returns
// before the form or timer is touched.
if (_signallost("0") == "true") {
if (MessageBox.Show("The compass can only be used as a rough sun compass using the last saved point of origin and will not give any updated gps details. Do not use if you are moving over distances greater than 50km. Acknowledged?", " GPS Status", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.No) {
						return "";
}
}
				_frmcompass.drawImage(_frmcompass.graphics, Other.GetBitmapFromString("images\\circle.gif"), 0, 0);
				_frmcompass.show();
// Timer interval in milliseconds: 3000 when cPPC is "true", 1000 otherwise.
if (cPPC == "true") {
					_timer5.Interval = 3000;
} else {
					_timer5.Interval = 1000;
}
				_timer5.Enabled = true;
				// Calling the tick handler directly gives one update at once instead of waiting
				// for the first interval to pass.
				_timer5_tick();
				return "";
} catch( Exception e ) { ShowError(e, "_buttcompass_click"); return ""; }
		}

		private string _mnuconverter_click() {
try {
			string var_index = "";
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// The combo box is filled only once; later calls find items already there and just
			// show the converter form.
			if (_cmbdatum.Items.Count == 0) {
				_tbldatum.LoadCSV("datum.csv", ',', false, true);
				_cmbdatum.Items.Clear();
				var_index = "0";
				// var_index trails the loop counter as a string and is set to num + 1 at the end
				// of each pass, so it equals num when the cells are read. For three rows, the
				// items come from rows 0, 1 and 2.
				for (double num = double.Parse(var_index, cul); num <= _tbldatum.dataTable.DefaultView.Count - 1; num = num + 1) {
					 // Each item is column 0, a " | " separator, then column 1 passed through
					 // Other.SubString with 0 and 20.
					 _cmbdatum.Items.Add((string) _tbldatum.GetCell(_tbldatum.TableStyles[0].GridColumnStyles[0].MappingName, (int)(var_index == "" ? 0 : double.Parse(var_index, cul)), true) + " | " + Other.SubString((string) _tbldatum.GetCell(_tbldatum.TableStyles[0].GridColumnStyles[1].MappingName, (int)(var_index == "" ? 0 : double.Parse(var_index, cul)), true), 0, 20));
					 var_index = (num + 1).ToString(cul);
				}
				// With no rows in datum.csv, setting SelectedIndex to 0 throws, and the catch
				// hands the error to ShowError.
				_cmbdatum.SelectedIndex = 0;
			}

			_frmconverter.show();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return "";
} catch( Exception e ) { ShowError(e, "_mnuconverter_click"); return ""; }
		}

		private string _buttwaypoint_click() {
try {
// var_tracking is compared with "true" after lowercasing. Only when not tracking is the prompt set
// and the counter reset to "0".
if ((var_tracking.ToLower(cul).CompareTo("true") == 0) == false) {
				_labtrack.Text = "Select a file name and press [Activate]";
				_drawcounter("0");
}
				// The waypoint form is shown in both cases.
				_frmwaypoint.show();
				return "";
} catch( Exception e ) { ShowError(e, "_buttwaypoint_click"); return ""; }
		}

		private string _buttsavekml_click() {
try {
				_frmsavegoogle.show();
				// Focus comes after show, since a control on a hidden form cannot take focus.
				_txtgooname.Focus();
				return "";
} catch( Exception e ) { ShowError(e, "_buttsavekml_click"); return ""; }
		}

		/// <summary>
		/// Stores the selected index string in var_sv; var_value is not used.
		/// </summary>
		private string _cmbsv_selectionchanged(string var_index, string var_value) {
try {
				var_sv = var_index;
				return "";
} catch( Exception e ) { ShowError(e, "_cmbsv_selectionchanged"); return ""; }
		}

	}

}
