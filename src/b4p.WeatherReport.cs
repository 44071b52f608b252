/*
 * Methods of the partial class b4p. They turn a weather page's HTML into a plain-text report, keep
 * a running waypoint distance and sample count on a timer tick, format decimal hours and the local
 * time-zone offset, show the name and coordinates from a KML file, and convert ecliptic to
 * equatorial coordinates. Numbers pass between methods and fields as strings parsed with cul, and
 * an empty string counts as 0. _setdata and _fileopenshow share one retry scheme: an exception
 * after err_trapnum is set saves the locals in localVars and an error code in a field, then calls
 * the method again. That second call shows a message, clears the code and returns.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Telnorel
{
	public partial class b4p
	{
               

		/// <summary>
		/// Builds the report from page text var_p. Each label search starts one past var_t, the end
		/// of the previous field, so fields are read only in this order. A label that is absent
		/// leaves var_t unchanged, and the next search starts from the same place. IndexOf gives -1
		/// when nothing is found, and the "&gt; 0" tests skip that case as well as a match at
		/// position 0.
		/// </summary>
		private string _setdata(string var_p)
		{
			string retVal = "";
			string var_report = "";
			string var_t = "";
			string var_i = "";
			int err_trapnum = 0;

			try
			{
				// Re-entry from the catch block below: the locals come back from localVars in the
				// order i, report, t. err_trapnum is only ever set to 1, so every trapped failure
				// ends here with the message and an empty result.
				if ( err_setdata > 0 )
				{
					var_t = localVars[2];
					var_report = localVars[1];
					var_i = localVars[0];
					if ( err_setdata == 1 )
						 
					{
						err_setdata = 0;
						System.Windows.Forms.MessageBox.Show("Location not found or error reading data.", " Weather", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						retVal = "";
						return retVal;
					}
				}
				err_trapnum = 1;
				// Positions are kept as strings and parsed back each time they are used. IndexOf
				// always yields a number, so the empty-string branches do not apply to these
				// values.
				var_i = var_p.IndexOf("Updated", 0).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</td>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
					// The header runs from "Updated" up to the first "</td>" after it.
					// Other.SubString gets start i and length t − i; for example, "Updated" at 100
					// and "</td>" at 160 gives start 100 and length 60.
					var_report = Other.SubString(var_p, (int)(var_i == "" ? 0 : Double.Parse(var_i, cul)), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul))));
				var_report = var_report.Replace("Observed at", "") + "\r\n\r\n";
				}


				var_i = var_p.IndexOf("<td>Temperature</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				// The offset 20 is the length of "<td>Temperature</td>". The value is the text
				// between that cell and the next "</tr>". Each block below uses the length of its
				// own label cell in the same way, for example 17 for Humidity and 13 for Wind.
				var_report = var_report + "Temperature: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 20), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 20)) + "\r\n";
				
				}


				var_i = var_p.IndexOf("<td>Humidity</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Humidity: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 17), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 17)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Dew Point</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Dew Point: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 18), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 18)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Wind</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Wind: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 13), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 13)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Pressure</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Pressure: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 17), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 17)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Conditions</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Conditions: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 19), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 19)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Visibility</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Visibility: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 19), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 19)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>UV</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				// UV ends with a blank line, which separates the weather block from the clouds and
				// sun/moon block.
				var_report = var_report + "UV: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 11), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 11)) + "\r\n\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Clouds</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				// Clouds gets its own heading line, and Remove(0, 1) drops the first character of
				// the value. If the value is empty, Remove throws and the catch path shows the
				// error message.
				var_report = var_report + "Clouds: \r\n" + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 15), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 15)).Remove(0, 1) + "\r\n\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Sunrise</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Sunrise: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 16), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 16)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Sunset</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Sunset: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 15), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 15)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Moon Rise</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Moonrise: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 18), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 18)) + "\r\n";
				
				}

				var_i = var_p.IndexOf("<td>Moon Set</td>", (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) + 1)).ToString(cul);

				if ( (var_i == "" ? 0 : Double.Parse(var_i, cul)) > 0 )
				{
					var_t = var_p.IndexOf("</tr>", (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 1)).ToString(cul);
				var_report = var_report + "Moonset: " + Other.SubString(var_p, (int)((var_i == "" ? 0 : Double.Parse(var_i, cul)) + 17), (int)((var_t == "" ? 0 : Double.Parse(var_t, cul)) - (var_i == "" ? 0 : Double.Parse(var_i, cul)) - 17)) + "\r\n";
				
				}

				// Strips the remaining table and formatting markup, turns the degree entity into
				// "°", and shortens distance units.
				var_report = var_report.Replace("<td>", "");
				var_report = var_report.Replace("</td>", "");
				var_report = var_report.Replace("<tr>", "");
				var_report = var_report.Replace("</tr>", "");
				var_report = var_report.Replace("<b>", " ");
				var_report = var_report.Replace("</b>", "");
				var_report = var_report.Replace("<span class=" + '"'.ToString(cul) + "nowrap" + '"'.ToString(cul) + ">", "");
				var_report = var_report.Replace("</span>", "");
				var_report = var_report.Replace("<br />", " ");
				var_report = var_report.Replace("&#176;", '°'.ToString(cul));
				var_report = var_report.Replace("&nbsp;", "");
				var_report = var_report.Replace("miles", "mi");
				var_report = var_report.Replace("kilometers", "km");
				// The line breaks this method added are parked as "***", so stray CR and LF
				// characters from the HTML can be deleted before the breaks are restored. Any
				// "***" that was already in the page also becomes a line break.
				var_report = var_report.Replace("\r\n", "***");
				var_report = var_report.Replace('\n'.ToString(cul), "");
				var_report = var_report.Replace('\r'.ToString(cul), "");
				var_report = var_report.Replace("***", "\r\n");
				// One non-overlapping pass, so three spaces become two and four become two, not
				// one.
				var_report = var_report.Replace("  ", " ");

				retVal = var_report;
				return retVal;
			}

			catch(Exception err)
			{ if (err_trapnum > 0)
				{
					 lastError = err;
					err_setdata = err_trapnum;
					localVars = new string[] {var_i, var_report, var_t};
					return _setdata(var_p);
				} else 
					ShowError (err, "_setdata");
				return "";
			}
		}

		/// <summary>
		/// Runs on each timer tick. With a valid fix it adds the step to var_wpt, writes the files,
		/// counts the sample and redraws the counter.
		/// </summary>
		private string _timer2_tick()
		{
			// auto log

			string retVal = "";
			
			

			try
			{
				// Passing "0" checks the signal without a message box. If _signallost itself fails
				// it returns "", which counts as not lost here.
				if ( _signallost("0").ToLower(cul) == "true" )
					 
				{
					return retVal;
				}

				var_new_wpt = _angdist(var_wpt_lon, var_wpt_lat, var_new_lon, var_new_lat);

				// A step of 10000 or more is left out of the total. The new fix still becomes the
				// reference below, so the next tick measures from it.
				if ( (var_new_wpt == "" ? 0 : Double.Parse(var_new_wpt, cul)) < 10000 )
					 
				{
					var_wpt = ((var_wpt == "" ? 0 : Double.Parse(var_wpt, cul)) + (var_new_wpt == "" ? 0 : Double.Parse(var_new_wpt, cul))).ToString(cul);
				}

				// The files are written before the sample counter is increased and drawn.
				_writefiles();

				var_samples = ((var_samples == "" ? 0 : Double.Parse(var_samples, cul)) + 1).ToString(cul);
				_drawcounter(var_samples);

				var_wpt_lat = var_new_lat;
				var_wpt_lon = var_new_lon;

				return retVal;
			}

			catch(Exception err)
			{ ShowError (err, "_timer2_tick");
				return "";
			}
		}

		private string _hours2hhmm(string var_x)
		{
			// hours decimal to hh:mm

			string retVal = "";
			string Dummy1 = "";
			string Dummy2 = "";
			string var_h = "";
			string var_m = "";


			try
			{
				// Floor goes toward minus infinity, so -1.5 gives hours -2 and minutes 30, which
				// prints as "-02:30".
				var_h = Math.Floor((double)(var_x == "" ? 0 : Double.Parse(var_x, cul))).ToString(cul);

				// The fraction is rounded to hundredths of an hour and taken at most to 59 minutes,
				// so one that rounds to 1.00 gives 59, never 60: 1.75 gives "01:45", and 2.999
				// gives "02:59".
				var_m = Math.Min(Math.Round((var_x == "" ? 0 : Double.Parse(var_x, cul)) -
				(var_h == "" ? 0 : Double.Parse(var_h, cul)), 2) * 60, 59).ToString(cul);

				// The format "d2" starts with 'd', so the integer branch is always taken and both
				// parts are cast to int and zero-padded to two digits. For example, 1.5 gives
				// hours 1 and minutes 30, which prints as "01:30".
				Dummy1 = ((Dummy1=("D2".ToLower(cul)))[0]=='d'?((int)(var_h == "" ? 0 : Double.Parse(var_h, cul))).ToString(Dummy1, cul):(var_h == "" ? 0 : Double.Parse(var_h, cul)).ToString(Dummy1, cul)) +
				":" + ((Dummy2=("D2".ToLower(cul)))[0]=='d'?((int)(var_m == "" ? 0 : Double.Parse(var_m, cul))).ToString(Dummy2, cul):(var_m == "" ? 0 : Double.Parse(var_m, cul)).ToString(Dummy2, cul));

				retVal = Dummy1;

				return retVal;
			}

			catch(Exception err)
			{ ShowError (err, "_hours2hhmm");
				return "";
			}
		}

		private string _gettimezone()
		{
			// get timezone offset from GMT

			string retVal = "";
			
			

			try
			{
				// The Replace calls leave these literals unchanged. "zzz" formats the local UTC
				// offset, such as "+02:00", and the colon becomes a dot, giving "+02.00".
				timeFormat = "zzz".Replace("M", "m").Replace("S", "s").Replace("T", "t");
				var_zt = new DateTime(DateTime.Now.Ticks).ToString(timeFormat, cul).Replace(":", ".");
				// timeFormat is a shared field, so it is set back to the time-of-day pattern after
				// being borrowed for the offset.
				timeFormat = "HH:mm:ss".Replace("M", "m").Replace("S", "s").Replace("T", "t");
				retVal = var_zt;
				return retVal;
			}

			catch(Exception err)
			{ ShowError (err, "_gettimezone");
				return "";
			}
		}

		/// <summary>
		/// The menu item does the same work as a click on the satellite image.
		/// </summary>
		private string _mnudecoded_click()
		{
			string retVal = "";
			
			

			try
			{
				_imgsat_click();

				return retVal;
			}

			catch(Exception err)
			{ ShowError (err, "_mnudecoded_click");
				return "";
			}
		}

		private string _frmlightning_close()
		{
			string retVal = "";
			
			

			try
			{
				// If the lightning timer is still running when the form closes, the stop button's
				// handler stops it first.
				if ( _timerlightning.Enabled.ToString(cul).ToLower(cul).ToLower(cul) == "true" )
					 
				{
					_buttlightstop_click();

				}

				return retVal;
			}

			catch(Exception err)
			{ ShowError (err, "_frmlightning_close");
				return "";
			}
		}

		/// <summary>
		/// Loads the KML file list. When cPPC is "true" the view button is widened to 100 and
		/// relabelled, and then the files form is shown.
		/// </summary>
		private string _buttgoomanage_click()
		{
			string retVal = "";
			
			

			try
			{
				_loadkmlfiles();
				if ( cPPC.ToLower(cul) == "true" )
					 
				{
					_buttviewgoo.Width = 100;
					_buttviewgoo.Text = "Google Maps";
				}

				_frmfiles.show();
				return retVal;
			}

			catch(Exception err)
			{ ShowError (err, "_buttgoomanage_click");
				return "";
			}
		}

		private string _signallost(string var_msg)
		{
			// true when signal is lost

			try
			{
				// The signal counts as lost when the GPS status is not "A" or var_gpson is not
				// "true". Only a var_msg of "1" raises the message box. The result is the string
				// "true" or "false".
				if (
					_gps.Status != "A" 
					|| (var_gpson.ToLower(cul) != "true").ToString(cul).ToLower(cul).ToLower(
						cul) == "true" )
					 
				{
					if ( CompareEqual(var_msg, "1") )
						 
					{
						MessageBox.Show("GPS data unstable or not available.", " GPS Status", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						
					}

					return "true";
				} else 
					return "false";
			}

			catch(Exception err)
			{ ShowError (err, "_signallost");
				return "";
			}
		}

		/// <summary>
		/// Reads var_curfile from b4pdir and shows its caption and coordinates in _labfile.
		/// </summary>
		private string _fileopenshow()
		{
			string retVal = "";
			string var_fc = "";
			string var_fs = "";
			string var_fe = "";
			int err_trapnum = 0;
			

			try
			{
				// On re-entry, the stream under key "c1" is closed and removed if a failure left
				// it open, so the key is free for the next read.
				if ( err_fileopenshow > 0 )
				{
					var_fe = localVars[2];
					var_fc = localVars[1];
					var_fs = localVars[0];
					if ( err_fileopenshow == 1 )
						 
					{
						err_fileopenshow = 0;
						if ( htStreams.Contains("c1") )
							 
						{
							((IStream)htStreams["c1"]).Close();
							htStreams.Remove("c1");
							System.GC.Collect();
						}

						System.Windows.Forms.MessageBox.Show("File is empty or invalid KML.", " Read Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						retVal = "";
						return retVal;
					}
				}
				err_trapnum = 1;
				// The whole file is read as UTF-8. The stream is closed and its "c1" entry removed
				// before any parsing starts.
				htStreams.Add("c1", new CStreamReader(Path.Combine(b4pdir, var_curfile), System.Text.Encoding.UTF8));
				var_fc = ((System.IO.StreamReader)htStreams["c1"]).ReadToEnd();

				if ( htStreams.Contains("c1") )
					 
				{
					((IStream)htStreams["c1"]).Close();
					htStreams.Remove("c1");
					System.GC.Collect();
				}


				// The caption is the first <name> after the first <Placemark>; 6 is the length of
				// "<name>". If <Placemark> is absent, IndexOf gives -1 and the <name> search
				// starts at 0.
				var_fs = var_fc.IndexOf("<Placemark>", 0).ToString(cul);
				var_fs = var_fc.IndexOf("<name>", (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 1)).ToString(cul);
				var_fe = var_fc.IndexOf("</name>", (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 1)).ToString(cul);
				var_file_nam = System.Net.WebUtility.HtmlDecode(Other.SubString(var_fc, (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 6), (int)((var_fe == "" ? 0 : Double.Parse(var_fe, cul)) - (var_fs == "" ? 0 : Double.Parse(var_fs, cul)) - 6)));


				// The offsets 11 and 10 are the lengths of "<longitude>" and
				// "<latitude>"/"<altitude>". Each tag is searched from the start of the file.
				var_fs = var_fc.IndexOf("<longitude>", 0).ToString(cul);
				var_fe = var_fc.IndexOf("</longitude>", (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 1)).ToString(cul);
				var_file_lon = Other.SubString(var_fc, (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 11), (int)((var_fe == "" ? 0 : Double.Parse(var_fe, cul)) - (var_fs == "" ? 0 : Double.Parse(var_fs, cul)) - 11));


				var_fs = var_fc.IndexOf("<latitude>", 0).ToString(cul);
				var_fe = var_fc.IndexOf("</latitude>", (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 1)).ToString(cul);
				var_file_lat = Other.SubString(var_fc, (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 10), (int)((var_fe == "" ? 0 : Double.Parse(var_fe, cul)) - (var_fs == "" ? 0 : Double.Parse(var_fs, cul)) - 10));


				var_fs = var_fc.IndexOf("<altitude>", 0).ToString(cul);
				var_fe = var_fc.IndexOf("</altitude>", (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 1)).ToString(cul);
				var_file_alt = Other.SubString(var_fc, (int)((var_fs == "" ? 0 : Double.Parse(var_fs, cul)) + 10), (int)((var_fe == "" ? 0 : Double.Parse(var_fe, cul)) - (var_fs == "" ? 0 : Double.Parse(var_fs, cul)) - 10));


				// Latitude and longitude are parsed and rounded to 8 decimals, so non-numeric text
				// throws and ends in the "invalid KML" message. Altitude is shown as its raw text
				// followed by " m".
				var_fc = "Caption: " + var_file_nam + "\r\n" + "Latitude: " + Math.Round(var_file_lat == "" ? 0 : Double.Parse(var_file_lat, cul), 8).ToString(cul) + '°'.ToString(cul) + "\r\n" + "Longitude: " + Math.Round(var_file_lon == "" ? 0 : Double.Parse(var_file_lon, cul), 8).ToString(cul) + '°'.ToString(cul) + "\r\n" + "Altitude: " + var_file_alt + " m";

				_labfile.Text = var_fc;

				return retVal;
			}

			catch(Exception err)
			{ if (err_trapnum > 0)
				{
					 lastError = err;
					err_fileopenshow = err_trapnum;
					localVars = new string[] {var_fs, var_fc, var_fe};
					return _fileopenshow();
				} else 
					ShowError (err, "_fileopenshow");
				return "";
			}
		}

		/// <summary>
		/// Works in radians, because it uses Math.Sin and Math.Cos. X, Y, Z is the unit vector for
		/// ecliptic longitude var_elg and latitude var_ebg, rotated about the X axis by the field
		/// var_ep. The results go to var_raz and var_dez, and the method returns "".
		/// </summary>
		private string _ecliptic2equator(string var_elg, string var_ebg)
		{
			string retVal = "";
			string X = "";
			string Y = "";
			string Z = "";
			
			

			try
			{
				X = (Math.Cos(var_ebg == "" ? 0 : Double.Parse(var_ebg, cul)) * Math.Cos(
					var_elg == "" ? 0 : Double.Parse(var_elg, cul))).ToString(cul);

				Y = (Math.Cos(var_ebg == "" ? 0 : Double.Parse(var_ebg, cul)) * Math.Sin(
					var_elg == "" ? 0 : Double.Parse(var_elg, cul)) * Math.Cos(
					var_ep == "" ? 0 : Double.Parse(var_ep, cul)) - Math.Sin(
					var_ebg == "" ? 0 : Double.Parse(var_ebg, cul)) * Math.Sin(
					var_ep == "" ? 0 : Double.Parse(var_ep, cul))).ToString(cul);

				Z = (Math.Cos(var_ebg == "" ? 0 : Double.Parse(var_ebg, cul)) * Math.Sin(
					var_elg == "" ? 0 : Double.Parse(var_elg, cul)) * Math.Sin(
					var_ep == "" ? 0 : Double.Parse(var_ep, cul)) + Math.Sin(
					var_ebg == "" ? 0 : Double.Parse(var_ebg, cul)) * Math.Cos(
					var_ep == "" ? 0 : Double.Parse(var_ep, cul))).ToString(cul);

				var_raz = _atnq(Y, X);

				// Declination is atan(Z / √(X² + Y²)). For example, var_elg = π/2 and var_ebg = 0
				// give X ≈ 0, Y = cos ep and Z = sin ep, so var_dez = ep.
				var_dez = Math.Atan((Z == "" ? 0 : Double.Parse(Z, cul)) / Math.Sqrt(
					(X == "" ? 0 : Double.Parse(X, cul)) * (X == "" ? 0 : Double.Parse(
					X, cul)) + (Y == "" ? 0 : Double.Parse(Y, cul)) * (Y == "" ? 0 : Double.Parse(
					Y, cul)))).ToString(cul);

				return retVal;

			}

			catch(Exception err)
			{ ShowError (err, "_ecliptic2equator");
				return "";
			}
		}

	}
}
