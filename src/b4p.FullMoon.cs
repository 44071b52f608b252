/*
 * Computes a lunar-style date value from a year, month, day and offset, and handles several form
 * events: opening a map for the selected file's coordinates, offering to delete an emptied
 * document folder, redrawing a five-digit counter, and showing datum parameters. Every number
 * passes through a string formatted with the shared culture `cul`, and an empty string is read
 * back as 0. Each method returns "" on success. Any exception is passed to ShowError together with
 * the method's own name, and the method then returns "". This means callers never see a thrown
 * exception, only an empty result.
 */
using System.IO;
using System;

namespace Telnorel
{
	public partial class b4p
	{
		/// <summary>
		/// Returns the result as a `cul`-formatted number string. A base value that grows linearly
		/// with the rounded count `var_kpr` is corrected by two sums of sine terms, `var_n` and
		/// `var_add`. If any input cannot be parsed, the catch path returns "", so callers must
		/// treat an empty result as failure rather than as zero.
		/// </summary>
		private string _vollmond(string var_jahr, string var_monat, string var_tag, string var_kw)
		{
				string var_g = "", var_kpr = "", var_mpr = "", var_z = "", var_ms = "", var_t = "", var_f = "", var_omega = "", var_k = "", var_m = "", var_n = "", var_add = "";
				string var_a1 = "", var_a2 = "", var_a3 = "", var_a4 = "", var_a5 = "", var_a6 = "", var_a7 = "", var_a8 = "", var_a9 = "", var_a10 = "", var_a11 = "", var_a12 = "", var_a13 = "", var_a14 = "";
			try 
			{
				// Folds the date into one fractional number. For example, year 2024, month 6, day
				// 15 gives 2024 + 6/13 + 15/403 = 2024.4988. Empty inputs count as 0.
				var_g = (((var_jahr == "" ? 0 : double.Parse(var_jahr, cul)) + ((var_monat == "" ? 0 : double.Parse(var_monat, cul)) / 13)) + ((var_tag == "" ? 0 : double.Parse(var_tag, cul)) / 403)).ToString(cul);
				var_kpr = (((var_g == "" ? 0 : double.Parse(var_g, cul)) - 2000) * 12.3685).ToString(cul);
				// Rounds to the nearest whole count, with an exact .5 going down. Example:
				// (2024.4988 − 2000) × 12.3685 = 303.013, whose fraction 0.013 is not above 0.5,
				// so `var_kpr` becomes 303. For negatives, Math.Floor is used, so −3.2 has
				// fraction 0.8 and becomes −3.
				if (((var_kpr == "" ? 0 : double.Parse(var_kpr, cul)) - Math.Floor((double)(var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))) > 0.5) 
				{
					var_kpr = (Math.Floor((double)(var_kpr == "" ? 0 : double.Parse(var_kpr, cul))) + 1).ToString(cul);
				}
				else
				{
					var_kpr = Math.Floor((double)(var_kpr == "" ? 0 : double.Parse(var_kpr, cul))).ToString(cul);
				}
				
				// `var_kw` shifts the rounded count by whole steps. An empty `var_kw` leaves it
				// unchanged.
				var_mpr = ((var_kpr == "" ? 0 : double.Parse(var_kpr, cul)) + (var_kw == "" ? 0 : double.Parse(var_kw, cul))).ToString(cul);
				// Moves the count by −1.5. In the example, 303 + 0 gives 301.5, and this `var_kpr`
				// drives every later term.
				var_kpr = ((var_mpr == "" ? 0 : double.Parse(var_mpr, cul)) - 1.5).ToString(cul);
				// Scales the count down. For 301.5 this gives about 0.2438, which feeds the small
				// higher-order corrections below.
				var_z = ((var_kpr == "" ? 0 : double.Parse(var_kpr, cul)) / 1236.85).ToString(cul);
				// `var_ms`, `var_t`, `var_f` and `var_omega` are divided by `var_rad` here, once.
				// The `var_n` terms below therefore pass them straight to Math.Sin without
				// dividing again. If `var_rad` is 0 or empty, the double division gives infinity
				// and the sines become NaN rather than throwing.
				var_ms = ((((2.5534 + (29.10535669 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))) - (0.0000218 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(2)))) - (0.00000011 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(3)))) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				var_t = (((((201.5643 + (385.816935 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))) + (0.0107582 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(2)))) + (0.00001239 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(3)))) - (0.000000058 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(4)))) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				var_f = ((((160.7108 + (390.670502 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))) - (0.0016341 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(2)))) - (0.00000227 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(3)))) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				var_omega = ((((124.7746 - (1.5637558 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))) + (((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(2)) * 0.0020691)) + (0.00000215 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(3)))) / (var_rad == "" ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				// `var_k` is a factor just below 1 for small `var_z`. `var_m` is its square.
				// Below, terms built on `var_ms` are scaled by `var_k`, and the term on twice
				// `var_ms` by `var_m`.
				var_k = ((1 - (0.002516 * (var_z == "" ? 0 : double.Parse(var_z, cul)))) - (0.0000074 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(2)))).ToString(cul);
				var_m = (((var_k == "" ? 0 : double.Parse(var_k, cul)) * (var_k == "" ? 0 : double.Parse(var_k, cul)))).ToString(cul);
				// Each of the fourteen arguments is a start value plus a rate times `var_kpr`.
				// Only `var_a1` also carries a `var_z` correction. At this point they are still
				// unscaled by `var_rad`.
				var_a1 = ((299.77 + (0.107408 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))) - (0.009173 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(2)))).ToString(cul);
				var_a2 = (251.88 + (0.016321 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a3 = (251.83 + (26.651886 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a4 = (349.42 + (36.412478 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a5 = (84.66 + (18.206239 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a6 = (141.74 + (53.303771 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a7 = (207.14 + (2.453732 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a8 = (154.84 + (7.30686 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a9 = (34.52 + (27.261239 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a10 = (207.19 + (0.121824 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a11 = (291.34 + (1.844379 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a12 = (161.72 + (24.198154 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a13 = (239.56 + (25.513 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				var_a14 = (331.55 + (3.592518 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))).ToString(cul);
				// Each argument is overwritten with its own sine term. The argument is divided by
				// `var_rad` inside the call and weighted by a coefficient that falls from 0.000325
				// down to 0.000023, so these terms are tiny next to `var_n`.
				var_a1 = (0.000325 * Math.Sin((var_a1 == "" ? 0 : double.Parse(var_a1, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a2 = (0.000165 * Math.Sin((var_a2 == "" ? 0 : double.Parse(var_a2, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a3 = (0.000164 * Math.Sin((var_a3 == "" ? 0 : double.Parse(var_a3, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a4 = (0.000126 * Math.Sin((var_a4 == "" ? 0 : double.Parse(var_a4, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a5 = (0.00011 * Math.Sin((var_a5 == "" ? 0 : double.Parse(var_a5, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a6 = (0.000062 * Math.Sin((var_a6 == "" ? 0 : double.Parse(var_a6, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a7 = (0.00006 * Math.Sin((var_a7 == "" ? 0 : double.Parse(var_a7, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a8 = (0.000056 * Math.Sin((var_a8 == "" ? 0 : double.Parse(var_a8, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a9 = (0.000047 * Math.Sin((var_a9 == "" ? 0 : double.Parse(var_a9, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a10 = (0.000042 * Math.Sin((var_a10 == "" ? 0 : double.Parse(var_a10, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a11 = (0.00004 * Math.Sin((var_a11 == "" ? 0 : double.Parse(var_a11, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a12 = (0.000037 * Math.Sin((var_a12 == "" ? 0 : double.Parse(var_a12, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a13 = (0.000035 * Math.Sin((var_a13 == "" ? 0 : double.Parse(var_a13, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				var_a14 = (0.000023 * Math.Sin((var_a14 == "" ? 0 : double.Parse(var_a14, cul)) / (var_rad == "" ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				// Sums the fourteen small sine terms into `var_add`, which is added once in the
				// return.
				var_add = ((var_a1 == "" ? 0 : double.Parse(var_a1, cul)) + (var_a2 == "" ? 0 : double.Parse(var_a2, cul)) + (var_a3 == "" ? 0 : double.Parse(var_a3, cul)) + (var_a4 == "" ? 0 : double.Parse(var_a4, cul)) + (var_a5 == "" ? 0 : double.Parse(var_a5, cul)) + (var_a6 == "" ? 0 : double.Parse(var_a6, cul)) + (var_a7 == "" ? 0 : double.Parse(var_a7, cul)) + (var_a8 == "" ? 0 : double.Parse(var_a8, cul)) + (var_a9 == "" ? 0 : double.Parse(var_a9, cul)) + (var_a10 == "" ? 0 : double.Parse(var_a10, cul)) + (var_a11 == "" ? 0 : double.Parse(var_a11, cul)) + (var_a12 == "" ? 0 : double.Parse(var_a12, cul)) + (var_a13 == "" ? 0 : double.Parse(var_a13, cul)) + (var_a14 == "" ? 0 : double.Parse(var_a14, cul))).ToString(cul);
				// `var_n` starts at the largest term and collects 25 periodic terms one line at a
				// time. Each line re-parses the running string and adds one term, so the order of
				// the lines does not change the sum beyond rounding.
				var_n = (0 - (0.40614 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.17302 * Math.Sin(var_ms == "" ? 0 : double.Parse(var_ms, cul)) * (var_k == "" ? 0 : double.Parse(var_k, cul))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.01614 * Math.Sin(2 * (var_t == "" ? 0 : double.Parse(var_t, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.01043 * Math.Sin(2 * (var_f == "" ? 0 : double.Parse(var_f, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0.00734 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul)) - (var_ms == "" ? 0 : double.Parse(var_ms, cul))) * (var_k == "" ? 0 : double.Parse(var_k, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00515 * Math.Sin((var_ms == "" ? 0 : double.Parse(var_ms, cul)) + (var_t == "" ? 0 : double.Parse(var_t, cul))) * (var_k == "" ? 0 : double.Parse(var_k, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.00209 * Math.Sin(2 * (var_ms == "" ? 0 : double.Parse(var_ms, cul))) * (var_m == "" ? 0 : double.Parse(var_m, cul))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00111 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul)) - 2 * (var_f == "" ? 0 : double.Parse(var_f, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00057 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul)) + 2 * (var_f == "" ? 0 : double.Parse(var_f, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0.00056 * Math.Sin(2 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + (var_ms == "" ? 0 : double.Parse(var_ms, cul))) * (var_k == "" ? 0 : double.Parse(var_k, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00042 * Math.Sin(3 * (var_t == "" ? 0 : double.Parse(var_t, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0.00042 * Math.Sin((var_ms == "" ? 0 : double.Parse(var_ms, cul)) + 2 * (var_f == "" ? 0 : double.Parse(var_f, cul))) * (var_k == "" ? 0 : double.Parse(var_k, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0.00038 * Math.Sin((var_ms == "" ? 0 : double.Parse(var_ms, cul)) - 2 * (var_f == "" ? 0 : double.Parse(var_f, cul))) * (var_k == "" ? 0 : double.Parse(var_k, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00024 * Math.Sin(2 * (var_t == "" ? 0 : double.Parse(var_t, cul)) - (var_ms == "" ? 0 : double.Parse(var_ms, cul))) * (var_k == "" ? 0 : double.Parse(var_k, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00017 * Math.Sin(var_omega == "" ? 0 : double.Parse(var_omega, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00007 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul)) + 2 * (var_ms == "" ? 0 : double.Parse(var_ms, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.00004 * Math.Sin(2 * (var_t == "" ? 0 : double.Parse(var_t, cul)) - 2 * (var_f == "" ? 0 : double.Parse(var_f, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.00004 * Math.Sin(3 * (var_ms == "" ? 0 : double.Parse(var_ms, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.00003 * Math.Sin((var_ms == "" ? 0 : double.Parse(var_ms, cul)) + (var_t == "" ? 0 : double.Parse(var_t, cul)) - 2 * (var_f == "" ? 0 : double.Parse(var_f, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.00003 * Math.Sin(2 * (var_t == "" ? 0 : double.Parse(var_t, cul)) + 2 * (var_f == "" ? 0 : double.Parse(var_f, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00003 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul)) + (var_ms == "" ? 0 : double.Parse(var_ms, cul)) + 2 * (var_f == "" ? 0 : double.Parse(var_f, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.00003 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul)) - (var_ms == "" ? 0 : double.Parse(var_ms, cul)) + 2 * (var_f == "" ? 0 : double.Parse(var_f, cul)))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00002 * Math.Sin((var_t == "" ? 0 : double.Parse(var_t, cul)) - (var_ms == "" ? 0 : double.Parse(var_ms, cul)) - 2 * (var_f == "" ? 0 : double.Parse(var_f, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + (0 - 0.00002 * Math.Sin((var_ms == "" ? 0 : double.Parse(var_ms, cul)) + 3 * (var_t == "" ? 0 : double.Parse(var_t, cul))))).ToString(cul);
				var_n = ((var_n == "" ? 0 : double.Parse(var_n, cul)) + 0.00002 * Math.Sin(4 * (var_t == "" ? 0 : double.Parse(var_t, cul)))).ToString(cul);
				// Base value = a constant plus a rate times `var_kpr`, plus `var_z`-dependent
				// corrections. To this it adds `var_n` and `var_add`, then subtracts a fixed small
				// offset.
				return ((((((2451550.09765 + (29.530588853 * (var_kpr == "" ? 0 : double.Parse(var_kpr, cul)))) + (0.0001337 * (var_z == "" ? 0 : double.Parse(var_z, cul)) * (var_z == "" ? 0 : double.Parse(var_z, cul)))) - (0.00000015 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(3)))) + (0.00000000073 * ((var_z == "" ? 0 : double.Parse(var_z, cul)) * new DDouble(4)))) + (var_n == "" ? 0 : double.Parse(var_n, cul)) + (var_add == "" ? 0 : double.Parse(var_add, cul))) - 0.0006944444444444445).ToString(cul);
			}
			
			catch (Exception var__err)
			{
				// Reports the failure under this method's name. The empty return then signals it
				// to the caller.
				ShowError(var__err, "_vollmond");
				return "";
			}
		}
		
		/// <summary>
		/// Acts only when a file is selected in `_lstfiles`. It passes a map URL built from
		/// `var_file_lat` and `var_file_lon` to `var_browser` via Other.Shell. Otherwise it just
		/// returns "".
		/// </summary>
		private string _buttviewgoo_click()
		{
			try 
			{
				if (_lstfiles.SelectedIndex >= 0) {
					// The flag is compared as the exact string "true". When it matches, a shorter
					// URL asking for HTML output at zoom 3 is used; any other value takes the full
					// URL at zoom 15.
					if ((cPPC == "true")) 
					{
						// Latitude and longitude are inserted as they stand, joined by %2C, the
						// URL-encoded comma.
						Other.Shell(var_browser, ("http://maps.google.com/maps?f=q&output=html&zoom=3&q=" + var_file_lat + "%2C" + var_file_lon));
					}
					else
					{
						// The same coordinate pair appears twice: once as the query and once as
						// the map centre (`ll`).
						Other.Shell(var_browser, ("http://maps.google.com/?q=" + var_file_lat + "%2C" + var_file_lon + "&iwloc=addr&ie=UTF8&om=&z=15&ll=" + var_file_lat + "%2C" + var_file_lon));
					}
				}
				return "";
			}
			
			catch (Exception var__err)
			{
				ShowError(var__err, "_buttviewgoo_click");
				return "";
			}
		}
		
		/// <summary>
		/// After `_getkmlfiles` runs for the chosen index, an empty `_lstfiles` leads to an offer
		/// to delete the folder named by `var_value`.
		/// </summary>
		private string _lstdirs_selectionchanged(string var_index, string var_value)
		{
			try 
			{
				_getkmlfiles(var_index);
				// A count of zero or less counts as empty.
				if (_lstfiles.Items.Count <= 0) {
					// Yes is the default button. Answering No leaves the folder and the list
					// untouched.
					if (System.Windows.Forms.MessageBox.Show("Delete empty document?", " File Manager", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No) 
					{
						return "";
					}
					// The folder path is b4pdir\documents\ plus the selected value. Passing false
					// to Directory.Delete makes it throw IOException if the folder still holds
					// anything, and that exception goes to ShowError.
					Directory.Delete(Path.Combine(b4pdir, "" + b4pdir + "\\documents\\" + var_value), false);
					// Reloads the lists after the deletion so the removed folder no longer
					// appears.
					_loadkmlfiles();
				}
				return "";
			}
			
			catch (Exception var__err)
			{
				ShowError(var__err, "_lstdirs_selectionchanged");
				return "";
			}
		}
		
		/// <summary>
		/// Draws the current counter value as five digit images on `_frmlightning`. It writes the
		/// formatted value into the member `var_df`, so code elsewhere reading `var_df` sees the
		/// last tick's text.
		/// </summary>
		private string _timerlightning_tick()
		{
				string var_i;
			try 
			{
				// Value = (current tick − `var_lightning`) × `var_sos`. For example, a difference
				// of 1234 with `var_sos` 0.343 gives 423.262.
				var_df = (((_dz.GetTickCount()) - (var_lightning == "" ? 0 : double.Parse(var_lightning, cul))) * (var_sos == "" ? 0 : double.Parse(var_sos, cul))).ToString(cul);
				// "D5".ToLower gives "d5", which starts with 'd', so the int branch is the one
				// taken. It truncates and zero-pads to five digits: 423.262 becomes "00423". A
				// value of 100000 or more yields six digits, and only the first five are drawn. A
				// negative value starts with "-", which fails to parse as a digit and lands in the
				// catch.
				var_df = "D5".ToLower(cul)[0] != 'd' ? (double.Parse(var_df, cul)).ToString("D5".ToLower(cul), cul) : ((int)(var_df == "" ? 0 : double.Parse(var_df, cul))).ToString("D5".ToLower(cul), cul);
				var_i = "0";
				// The counter is a string, parsed and re-formatted on each pass. It runs for
				// positions 0 through 4.
				for (var_i = "0"; (double.Parse(var_i, cul) <= 4); var_i = ((double.Parse(var_i, cul) + 1)).ToString(cul))
				{
					// Each character picks an image from `_ilorange` by its digit value. Digit i
					// is drawn at x from 45 + 30i to 74 + 30i and y from 30 to 68. For example,
					// position 2 spans x 105 to 134.
					_frmlightning.drawImage(_frmlightning.foreGraphics, Other.GetBitmapFromString(_ilorange[(int)double.Parse(Other.SubString(var_df, (int)(var_i == "" ? 0 : double.Parse(var_i, cul)), 1), cul)]), (int)(45 + ((var_i == "" ? 0 : double.Parse(var_i, cul)) * 30)), 30, (int)(((45 + ((var_i == "" ? 0 : double.Parse(var_i, cul)) * 30)) + 29)), 68);
				}
				return "";
			}
			
			catch (Exception var__err)
			{
				ShowError(var__err, "_timerlightning_tick");
				return "";
			}
		}
		/// <summary>
		/// Shows the parameters of the datum chosen in `_cmbdatum` by reading the same-numbered row
		/// of `_tbldatum`.
		/// </summary>
		private string _buttconvdata_click()
		{
				string var_DX, var_DY, var_DZ;
				string var_datum, var_a, var_f;
				string var_text;
			try 
			{
				// The combo box index is used directly as the table row index, so the two must
				// list datums in the same order.
				var_datum = (_cmbdatum.SelectedIndex).ToString(cul);
				// Columns 3 through 7 hold, in order, the semimajor axis, the flattening
				// denominator, and the X, Y and Z shifts. The (string) cast throws
				// InvalidCastException if a cell holds a non-string value, and that exception goes
				// to ShowError.
				var_a = (string)_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[3]).MappingName, (int)(var_datum == "" ? 0 : double.Parse(var_datum, cul)), true);
				var_f = (string)_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[4]).MappingName, (int)(var_datum == "" ? 0 : double.Parse(var_datum, cul)), true);
				var_DX = (string)_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[5]).MappingName, (int)(var_datum == "" ? 0 : double.Parse(var_datum, cul)), true);
				var_DY = (string)_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[6]).MappingName, (int)(var_datum == "" ? 0 : double.Parse(var_datum, cul)), true);
				var_DZ = (string)_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[7]).MappingName, (int)(var_datum == "" ? 0 : double.Parse(var_datum, cul)), true);
				// Values are shown as stored, with no parsing or unit conversion. Only the labels
				// and the "m" and "1/" decorations are added here.
				var_text = "Semimajor: " + var_a + "m\r\n";
				var_text = var_text + "Flattening: 1/" + var_f + "\r\n";
				var_text = var_text + "delta X: " + var_DX + "m\r\n";
				var_text = var_text + "delta Y: " + var_DY + "m\r\n";
				var_text = var_text + "delta Z: " + var_DZ + "m";
				System.Windows.Forms.MessageBox.Show(var_text, " Datum Details", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return "";
			}
			
			catch (Exception var__err)
			{
				ShowError(var__err, "_buttconvdata_click");
				return "";
			}
		}
	}
}
