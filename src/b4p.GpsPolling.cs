/*
 * Backs the GPS screen and its related forms. A timer polls the serial port and passes NMEA text
 * to the GPS decoder. After five empty ticks, or any failure, it closes the connection and
 * replaces the decoder with a fresh one. Other handlers build coordinate displays, including UTM
 * and datum-shifted positions from a table row, a 30-day moon calendar, image lists loaded from
 * binary files, and the origin, weather, KML-list and exit actions. Most state lives in shared
 * string fields parsed with the culture cul, where an empty string reads as zero; every method
 * returns an empty string on failure.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace Telnorel {
	public partial class b4p  {
		
		/// <summary>
		/// Computes atan(x/y) and then shifts the angle by var_pi when y is negative, or by var_pi2
		/// when y is positive and x is negative. For x=1, y=-1 the atan step gives -0.785 and
		/// var_pi is added. A y of "" or 0 does not throw, because double division yields Infinity
		/// or NaN, which then flows into the result string.
		/// </summary>
		private string _atnq( string var_x ,  string var_y  )
		{
			string result = "";

			try 
			{
				// Empty strings parse as 0, so an empty x with a nonzero y gives an angle of 0.
				result = System.Math.Atan (((( var_x == "" ? 0d : double.Parse(var_x, cul))) / ((( var_y == "" ? 0d : double.Parse(var_y, cul))))))  .ToString( cul);
				if (((( var_y == "" ? 0d : double.Parse(var_y, cul))) < 0))
				{
					result = ((( result == "" ? 0d : double.Parse(result, cul)) ) + (( var_pi == "" ? 0d : double.Parse(var_pi, cul))))  .ToString( cul);
				}
				if ((( ((( var_y == "" ? 0d : double.Parse(var_y, cul))) > 0)) && (( ((( var_x == "" ? 0d : double.Parse(var_x, cul))) < 0))) ))
				{
					result = ((( result == "" ? 0d : double.Parse(result, cul)) ) + (( var_pi2 == "" ? 0d : double.Parse(var_pi2, cul))))  .ToString( cul);
				}
				return result;
			} 
			catch (System.Exception e) 
			{
				// A parse failure on any argument, or on var_pi or var_pi2, lands here, and the
				// caller gets "".
				ShowError(e,"_atnq");
				return "";
			}
		}
		
		/// <summary>
		/// A nonzero err_timer1_tick means this is the re-entry made by the catch block. The saved
		/// var_start is restored, the flag is cleared, and the tick goes straight to the
		/// signal-lost teardown, so any exception during polling is handled as a lost signal.
		/// </summary>
		private string _timer1_tick( )
		{
			string var_start = "";
			int err_var = 0;
			bool signalLost = false;

			try 
			{
				if (err_timer1_tick > 0)
				{
					var_start = localVars[0];
					if (err_timer1_tick == 1) {err_timer1_tick = 0; signalLost = true;}
				}
				if (!signalLost)
				{
					// Only exceptions thrown after this point trigger the re-entry. Failures in
					// the teardown itself reach ShowError instead, so the recursion happens at
					// most once.
					err_var = 1;
					if ((( _serial1.InBufferCount ) > 0))
					{
						// var_n keeps the whole chunk read this tick; it is both shown and decoded
						// below.
						var_n = _serial1.InputString();
						// The raw view is filled only while the text box is visible;
						// _txtgpsraw_keypress toggles that visibility.
						if ((( _txtgpsraw.Visible.ToString( cul).ToLower( cul)) == ("true")))
						{
							// var_start holds the index as a string; "-1" means no GGA sentence is
							// in this chunk.
							var_start = (var_n.IndexOf( "$GPGGA", 0)).ToString( cul);
							if (!CompareEqual(var_start,( -1 ) .ToString( cul)))
							{
								// Shows the chunk from the first $GPGGA to its end, with a length
								// of n.Length - start. For a 100-character chunk with the sentence
								// at 30, that is 70 characters.
								_txtgpsraw.Text = this.Other.SubString( var_n,(int)(( var_start == "" ? 0d : double.Parse(var_start, cul) ) )  ,(int)(( var_n.Length ) - (((( var_start == "" ? 0d : double.Parse(var_start, cul)) ))))) ;
							}
						}
						// var_raw becomes "1" in _imgsat_click, and from then on every chunk is
						// also passed to _gpsgethdop.
						if (CompareEqual(var_raw,"1")) 
						{
							_gpsgethdop( var_n) ;
						}
						_gps.GPSStream( var_n) ;
						// Any received data resets the count of empty polls.
						var_gpscnt = "0";
					}
					else
					{
						// Counts consecutive ticks with an empty buffer. The equality test below
						// fires on the fifth one, so the loss is declared after five silent ticks.
						var_gpscnt = (( var_gpscnt == "" ? 0d : double.Parse(var_gpscnt, cul)) + 1 )   .ToString( cul);
						if (CompareEqual(var_gpscnt,5.ToString())) 
						{
							signalLost = true;
						}
					}
					if (!signalLost)
					{
						return "";
					}
				}
				// Teardown order: stop the timer before closing the port so the next tick cannot
				// read from it, then redraw the screen and switch the icons to their off state.
				var_gpson = "false";
				_timer1.Enabled = false;
				_serial1.PortOpen = false;
				_frmgps.drawImage(_frmgps.graphics, Other.GetBitmapFromString("images\\screen.jpg"), 0, 0, 240, 136)  ;
				_frmgps.drawString(_frmgps.graphics, "GPS SIGNAL LOST", ( 10 ), 20, ( 15 ), 400, 400, Color.FromArgb(( -16777216 )))  ;
				_buttopengps.MyBitmap = Other.GetBitmapFromString("key-off.gif");
				_imgsat.MyBitmap = Other.GetBitmapFromString("ant-off.gif");
				_imgsat.Text = "";
				// The decoder is replaced rather than reset. The new instance must be
				// re-registered under "_gps" in htControls and htShemotAzamim, and its GPSDecoded
				// event must be re-wired, just as the old one was.
				htControls.Remove("_gps");
				_gps = new DecodeGPS.GPS();
				htControls.Add("_gps",_gps);
				if (!CEnhancedObject.htShemotAzamim.Contains(_gps)) CEnhancedObject.htShemotAzamim.Add(_gps,"_gps");
				_gps.GPSDecoded += new EventHandler(CEnhancedObject.MetapelEruim);
				// On the timeout path var_gpscnt is exactly 5, so only the on-screen text appears.
				// The message box shows when the teardown came from an exception.
				if (!CompareEqual(var_gpscnt,5.ToString())) 
				{
					System.Windows.Forms.MessageBox.Show("Connection with GPS lost. Check GPS connection and try again. You may need to warm-boot the device.", " Communication Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				}
				
				// Active track recording is stopped as well, since no more positions will arrive.
				if ((( var_tracking.ToLower( cul)) == ("true")))
				{
					_buttwptstop_click() ;
				}
				return "";
			} 
			catch (System.Exception e) 
			{
				// Saves the error and var_start, sets the flag, and calls itself so that the
				// re-entry branch above runs the teardown.
				if (err_var > 0)
				{
					lastError = e;
					err_timer1_tick = err_var;
					localVars = new string[]{var_start};
					return _timer1_tick();
				}
				ShowError(e,"_timer1_tick");
				return "";
			}
		}
		
		/// <summary>
		/// var_value is not read. var_last_lat and var_last_lon are scaled by var_rad, shown, and
		/// converted to UTM. Row var_index of _tbldatum then supplies the parameters for shifting
		/// the same point to another datum.
		/// </summary>
		private string _cmbdatum_selectionchanged( string var_index ,  string var_value  )
		{
			string var_k0 = "";
			string var_a = "";
			string var_f = "";
			string var_drlat = "";
			string var_drlon = "";
			string var_lat_b = "";
			string var_lon = "";
			string var_c = "";

			try 
			{
				var_drlat = ( ( var_last_lat == "" ? 0d : double.Parse(var_last_lat, cul)) * ( var_rad == "" ? 0d : double.Parse(var_rad, cul)) )    .ToString( cul);
				var_drlon = ( ( var_last_lon == "" ? 0d : double.Parse(var_last_lon, cul)) * ( var_rad == "" ? 0d : double.Parse(var_rad, cul)) )    .ToString( cul);
				var_lon = "Current WGS 84 coordinates\r\n";
				var_lon = var_lon + ("Latitude: ") +_gps2degrees( var_drlat) + ("\r\n");
				var_lon = var_lon + ("Longitude: ") + _gps2degrees( var_drlon) + ("\r\n\r\n");
				// The UTM result is read as a double array: [0] zone number, [1] easting, [2] the
				// zone letter stored as a character code, [3] northing.
				var_utm = _converter.WGS84LatLonToUTM( ( var_drlat == "" ? 0d : double.Parse(var_drlat, cul)) , ( var_drlon == "" ? 0d : double.Parse(var_drlon, cul)) ) ;
				var_lon = var_lon + ("XZone: ")+ ((double[]) var_utm)[1 - 1]   .ToString( cul) + (", UTMX: ")+ ((double[]) var_utm)[2 - 1]   .ToString( cul) + ("\r\n");
				var_lon = var_lon + ("YZone: ")+ ( (char)( ushort )( ((double[]) var_utm)[3 - 1] ) )   .ToString( cul) + (", UTMY: ")+ ((double[]) var_utm)[4 - 1]   .ToString( cul);
				_labcrcoords.Text = var_lon;
				// Columns are written 1-based minus 1, so GridColumnStyles[2-1] is the second
				// column. Text cells are read with true and numeric ones with false.
				_txtdatum.Text = "Region: " + (string) _tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[2-1]).MappingName,(int)( var_index == "" ? 0d : double.Parse(var_index, cul)),true);
				var_lon = (string) _tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[1-1]).MappingName,(int)( var_index == "" ? 0d : double.Parse(var_index, cul)),true) +("\r\n");
				var_f = (string) _tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[4-1]).MappingName,(int)( var_index == "" ? 0d : double.Parse(var_index, cul)),true)  ;
				// Column 5 is stored inverted: a cell value of 300 becomes 1/300 = 0.00333. A zero
				// cell gives Infinity, not an exception.
				var_k0 = (( 1 / ( double )_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[5-1]).MappingName,(int)( var_index == "" ? 0d : double.Parse(var_index, cul)),false) )).ToString( cul);
				// Columns 6 to 8 are negated before use. Their (double) casts throw if a cell does
				// not hold a boxed double, and the catch below then reports the error.
				var_a = (( ( double )_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[6-1]).MappingName,(int)( var_index == "" ? 0d : double.Parse(var_index, cul)),false) * ( -1 ) )).ToString( cul);
				var_lat_b = (( ( double )_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[7-1]).MappingName,(int)( var_index == "" ? 0d : double.Parse(var_index, cul)),false) * ( -1 ) )).ToString( cul);
				var_c = (( ( double )_tbldatum.GetCell((_tbldatum.TableStyles[0].GridColumnStyles[8-1]).MappingName,(int)( var_index == "" ? 0d : double.Parse(var_index, cul)),false) * ( -1 ) )).ToString( cul);
				// The two literal constants are the source-datum arguments. The remaining values
				// come from the selected row, in the order f, k0, a, lat_b, c.
				var_utm = _converter.ChangeDatum( ( var_drlat == "" ? 0d : double.Parse(var_drlat, cul)) , ( var_drlon == "" ? 0d : double.Parse(var_drlon, cul)) , 6378137 , 0.0033528106647474805 , ( var_f == "" ? 0d : double.Parse(var_f, cul)) , ( var_k0 == "" ? 0d : double.Parse(var_k0, cul)) , ( var_a == "" ? 0d : double.Parse(var_a, cul)) , ( var_lat_b == "" ? 0d : double.Parse(var_lat_b, cul)) , ( var_c == "" ? 0d : double.Parse(var_c, cul)) ) ;
				// Only elements [0] and [1] of the ChangeDatum result are shown, formatted through
				// _gps2degrees.
				var_lon = var_lon + ("Latitude: ") + _gps2degrees (((double[]) var_utm)[1 - 1] .ToString( cul)) + ("\r\n");
				var_lon = var_lon + ("Longitude: ") + _gps2degrees(((double[]) var_utm)[2 - 1] .ToString( cul)) + ("\r\n\r\n");
				_labconvcoords.Text = var_lon;
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_cmbdatum_selectionchanged");
				return "";
			}
		}
		
		private string _mnumetric_click( )
		{
			try 
			{
				_mnumetric.Checked = true;
				_mnuimperial.Checked = false;
				// The string "0" in var_metric is the value this handler pairs with the metric
				// menu item.
				var_metric = "0";
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_mnumetric_click");
				return "";
			}
		}
		
		/// <summary>
		/// Fills four image lists from binary image files, one after another. Each file is opened
		/// under the stream key "p1" and wrapped in a new BinaryFile registered as "_bin". Images
		/// are read in sequence with RetrieveImage, and the file is closed before the next one is
		/// opened under the same key.
		/// </summary>
		private string _readimages( )
		{
			string var_j = "";

			try 
			{
				// OpenOrCreate means a missing file is created empty instead of raising a
				// file-not-found error.
				htStreams.Add("p1",new CStreamRandom(System.IO.Path.Combine( b4pdir , "moons.dat") ,FileMode.OpenOrCreate,FileAccess.ReadWrite));
				
				htControls.Remove("_bin");
				_bin = new BinaryFile.BinaryFile((System.IO.Stream) htStreams["p1"],true);
				htControls.Add("_bin",_bin);
				if (!CEnhancedObject.htShemotAzamim.Contains(_bin)) CEnhancedObject.htShemotAzamim.Add(_bin,"_bin");
				var_j = "0";
				// Indexes 0 to 29 inclusive, so 30 moon images are read in file order.
				while ((((long)( double.Parse(var_j, cul) )) <= 29))
				{
					_imagelist1.Add(Other.GetBitmapFromString( _bin.RetrieveImage() )) ;
					var_j = ( double.Parse(var_j, cul) + 1).ToString(cul);
				}
				
				if (htStreams.Contains("p1")) {((IStream) htStreams["p1"]).Close(); htStreams.Remove("p1");System.GC.Collect();}
				htStreams.Add("p1",new CStreamRandom(System.IO.Path.Combine( b4pdir , "numbers\\orange.dat") ,FileMode.OpenOrCreate,FileAccess.ReadWrite));
				
				htControls.Remove("_bin");
				_bin = new BinaryFile.BinaryFile((System.IO.Stream) htStreams["p1"],true);
				htControls.Add("_bin",_bin);
				if (!CEnhancedObject.htShemotAzamim.Contains(_bin)) CEnhancedObject.htShemotAzamim.Add(_bin,"_bin");
				var_j = "0";
				// The orange list reads 10 images (indexes 0 to 9).
				while ((((long)( double.Parse(var_j, cul) )) <= 9))
				{
					_ilorange.Add(Other.GetBitmapFromString( _bin.RetrieveImage() )) ;
					var_j = ( double.Parse(var_j, cul) + 1).ToString(cul);
				}
				
				if (htStreams.Contains("p1")) {((IStream) htStreams["p1"]).Close(); htStreams.Remove("p1");System.GC.Collect();}
				htStreams.Add("p1",new CStreamRandom(System.IO.Path.Combine( b4pdir , "numbers\\green.dat") ,FileMode.OpenOrCreate,FileAccess.ReadWrite));
				
				htControls.Remove("_bin");
				_bin = new BinaryFile.BinaryFile((System.IO.Stream) htStreams["p1"],true);
				htControls.Add("_bin",_bin);
				if (!CEnhancedObject.htShemotAzamim.Contains(_bin)) CEnhancedObject.htShemotAzamim.Add(_bin,"_bin");
				var_j = "0";
				// The green list runs to 10 inclusive, so it reads 11 images; blue below reads 10.
				while ((((long)( double.Parse(var_j, cul) )) <= 10))
				{
					_ilgreen.Add(Other.GetBitmapFromString( _bin.RetrieveImage() )) ;
					var_j = ( double.Parse(var_j, cul) + 1).ToString(cul);
				}
				
				if (htStreams.Contains("p1")) {((IStream) htStreams["p1"]).Close(); htStreams.Remove("p1");System.GC.Collect();}
				htStreams.Add("p1",new CStreamRandom(System.IO.Path.Combine( b4pdir , "numbers\\blue.dat") ,FileMode.OpenOrCreate,FileAccess.ReadWrite));
				
				htControls.Remove("_bin");
				_bin = new BinaryFile.BinaryFile((System.IO.Stream) htStreams["p1"],true);
				htControls.Add("_bin",_bin);
				if (!CEnhancedObject.htShemotAzamim.Contains(_bin)) CEnhancedObject.htShemotAzamim.Add(_bin,"_bin");
				var_j = "0";
				while ((((long)( double.Parse(var_j, cul) )) <= 9))
				{
					_ilblue.Add(Other.GetBitmapFromString( _bin.RetrieveImage() )) ;
					var_j = ( double.Parse(var_j, cul) + 1).ToString(cul);
				}
				
				if (htStreams.Contains("p1")) {((IStream) htStreams["p1"]).Close(); htStreams.Remove("p1");System.GC.Collect();}
				return "";
			} 
			catch (System.Exception e) 
			{
				// Closes whichever file was open when the failure happened, so "p1" is not left
				// registered.
				if (htStreams.Contains("p1")) {((IStream) htStreams["p1"]).Close(); htStreams.Remove("p1");System.GC.Collect();}
				ShowError(e,"_readimages");
				return "";
			}
		}
		
		private string _buttlightstart_click( )
		{
			try 
			{
				// var_sos is set to this fixed string when each measurement starts.
				var_sos = "0.33074";
				_buttlightstart.Enabled = false;
				_buttlightstop.Enabled = true;
				_imgbutttime.Text = "";
				_imgbuttres.Text = "";
				// The timer starts just before the start tick is captured into var_lightning,
				// which becomes the reference point for this measurement.
				_timerlightning.Enabled = true;
				var_lightning = _dz.GetTickCount().ToString( cul);
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_buttlightstart_click");
				return "";
			}
		}
		
		/// <summary>
		/// Lists 30 consecutive days of moon data in _lv3. The first day is offset by var_x days
		/// from the day before the current Julian date. The sun and moon routines communicate
		/// through shared fields, and var_jd doubles as the loop variable.
		/// </summary>
		private string _computemooncalendar( string var_x )
		{
			string result = "";

			try 
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				// The following lines read var_jd, var_zt and var_sv as they stand in shared state
				// after this call.
				_juliandate ((System.DateTime.Now.Ticks).ToString(cul)) ;
				// The hour offset zt + sv is turned into a fraction of a day; 2 hours gives
				// 0.0833.
				var_deltat = ( ( ( var_zt == "" ? 0d : double.Parse(var_zt, cul)) + ( var_sv == "" ? 0d : double.Parse(var_sv, cul)) ) / 24 )   .ToString( cul);
				// For example, with jd 2460000.7, x 0.5 and deltat 0.0833, floor(jd - 1) =
				// 2459999, so the start is 2459999.4167.
				var_jd_start = ( System.Math.Floor ((((  ( (( var_jd == "" ? 0d : double.Parse(var_jd, cul)) ) -1 )  ))))  + ( var_x == "" ? 0d : double.Parse(var_x, cul)) - ( var_deltat == "" ? 0d : double.Parse(var_deltat, cul) ) )    .ToString( cul);
				_lv3.RemoveAllRows();
				var_jd = var_jd_start;
				// The bound is start + 29 inclusive with a step of 1, which makes 30 rows. After
				// the loop var_jd is left at start + 30.
				while (((double.Parse(var_jd, cul)) <= ((( var_jd_start == "" ? 0d : double.Parse(var_jd_start, cul)) + 29))))
				{
					if ((( cPPC))==("true")) 
					{
						// Only the device build pumps messages here, which keeps its UI responsive
						// during the long loop.
						System.Windows.Forms.Application.DoEvents() ;
					}
					_sunlongitude() ;
					_moonlongitude( "1") ;
					((string[]) var_data)[1-1] = _jddatetime ((( ( var_jd == "" ? 0d : double.Parse(var_jd, cul)) + ( var_deltat == "" ? 0d : double.Parse(var_deltat, cul)) ) )  .ToString( cul),"0")  ;
					// "N1".ToLower gives "n1", whose first character is 'n', so this test always
					// takes the double branch: one decimal with group separators.
					if ((("N1".ToLower( cul))).ToString()[0] != 'd')
					{
						result = ( var_mage == "" ? 0d : double.Parse(var_mage, cul))   .ToString( "N1".ToLower( cul), cul);
					}
					else
					{
						result = ((int)( var_mage == "" ? 0d : double.Parse(var_mage, cul))).ToString( "N1".ToLower( cul), cul);
					}
					((string[]) var_data)[2-1] = result;
					if ((("N1".ToLower( cul))).ToString()[0] != 'd')
					{
						result = ( var_ph_moon == "" ? 0d : double.Parse(var_ph_moon, cul))   .ToString( "N1".ToLower( cul), cul);
					}
					else
					{
						result = ((int)( var_ph_moon == "" ? 0d : double.Parse(var_ph_moon, cul))).ToString( "N1".ToLower( cul), cul);
					}
					((string[]) var_data)[3-1] = result;
					if ((("N1".ToLower( cul))).ToString()[0] != 'd')
					{
						result = ( var_sd_moon == "" ? 0d : double.Parse(var_sd_moon, cul))   .ToString( "N1".ToLower( cul), cul);
					}
					else
					{
						result = ((int)( var_sd_moon == "" ? 0d : double.Parse(var_sd_moon, cul))).ToString( "N1".ToLower( cul), cul);
					}
					((string[]) var_data)[4-1] = result;
					_lv3.AddRow((string[]) var_data) ;
					var_jd = ( (double.Parse(var_jd, cul)) + 1 ).ToString(cul);
				}
				
				// SelectRow receives 1 after all 30 rows have been added.
				_lv3.SelectRow( 1) ;
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_computemooncalendar");
				return "";
			}
		}
		
		private string _mnuabout_click( )
		{
			string var_message = "";

			try 
			{
				// cPPC is compared as a string, and it only chooses the first line of the text.
				if ((( cPPC))==("true")) 
				{
					var_message = "Chikyu for the Pocket PC\r\n";
				}
				else
				{
					var_message = "Chikyu for Windows\r\n";
				}
				var_message += "Beta 0.99 (provided as-is)\r\n";
				var_message += "DO NOT USE THIS SOFTWARE IN MOVING VEHICLES ON LAND ON SEA OR IN AIR. NO LIABILITY WHATSOEVER ASSUMED.\r\n\r\n";
				var_message += "Sam Example (OKN)\r\n";
				var_message += "Lee Sample (AUS)\r\n";
				var_message += "www.chikyu-author.example/pocket/\r\n";
				var_message += "contact@chikyu-author.example\r\n\r\n";
				var_message += "Basic4PPC Ver 6.30\r\n";
				// The runtime version comes from _hard.NetVersion; the text is then shown beside
				// the icon drawn at 20,20 with a 52-pixel size.
				var_message = (var_message + (".NET Ver ") + _hard.NetVersion);
				_frmabout.drawImage(_frmabout.graphics, Other.GetBitmapFromString("images\\icon.gif"), ( 20 ), ( 20 ), ( 52 ), ( 52 ))  ;
				_lababout.Text = var_message;
				_frmabout.show() ;
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_mnuabout_click");
				return "";
			}
		}
		
		private string _exitprogram( )
		{
			string var_r = "";

			try 
			{
				// The close is refused while tracking is active: the close is cancelled and the
				// waypoint form is shown so recording can be stopped and saved first.
				if ((( var_tracking.ToLower( cul)) == ("true")))
				{
					System.Windows.Forms.MessageBox.Show("Stop and save track and waypoint recording before closing Chikyu.", " Tracks and Waypoints", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					_frmgps.cancelClose = true;
					_frmwaypoint.show() ;
					return "";
				}
				else
				{
					var_r = ((int)System.Windows.Forms.MessageBox.Show("Sure to close Chikyu?", " Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1))  .ToString( cul);
					// 7 is the integer value of DialogResult.No. Declining also cancels the close,
					// and only a Yes continues to the shutdown steps.
					if (CompareEqual(var_r,7.ToString())) 
					{
						_frmgps.cancelClose = true;
						return "";
					}
					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
					// The poll timer is stopped before the port is closed so that no tick runs
					// against a closed port.
					_timer1.Enabled = false;
					if ((( _serial1.PortOpen.ToString( cul).ToLower( cul)) == ("true")))
					{
						_serial1.PortOpen = false;
					}
					// Settings and the path are saved only on a confirmed exit.
					_savegpsinifile() ;
					_registerpath() ;
					if ((( cPPC))==("true")) 
					{
						_hard.BackLightNormal() ;
						_hard.GCCollect() ;
					}
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_exitprogram");
				return "";
			}
		}

		private string _frmmoon_close( )
		{
			try 
			{
				// Clearing _ilphase on close empties that image list.
				_ilphase.Clear() ;
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_frmmoon_close");
				return "";
			}
		}
		
		private string _buttfilekml_click( )
		{
			string var_second = "";

			try 
			{
				// var_t_file set to "1" marks the list as holding KML files.
				var_t_file = "1";
				_lstfiles.Items.Clear();
				_alfiles.Clear();
				// FileSearch fills _alfiles, identified by its name string, with matching paths
				// under the KML folder.
				Other.FileSearch("_alfiles",(b4pdir + ("\\places\\kml\\")),"*.kml") .ToString( cul);
				_alfiles.Sort( Other.GetComparar(1)) ;
				var_second = "0";
				// With no files the bound is -1, so the loop does not run and no item is selected.
				while ((((long)( double.Parse(var_second, cul) )) <= (long)( _alfiles.Count - 1 )))
				{
					// Only the file name is shown; _alfiles keeps the full path at the same index.
					_lstfiles.Items.Add(System.IO.Path.GetFileName( _alfiles[( int )(( var_second == "" ? 0d : double.Parse(var_second, cul) ) )].ToString() ));
					var_second = ( double.Parse(var_second, cul) + 1).ToString(cul);
				}
				if ((( _alfiles.Count ) > 0))
				{
					_lstfiles.SelectedIndex = 0;
				}
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_buttfilekml_click");
				return "";
			}
		}

		/// <summary>
		/// Reduces an angle to the range [0, 360) by subtracting whole turns. 725 gives 725 - 2*360
		/// = 5, and -30 gives floor(-0.083) = -1, so -30 + 360 = 330.
		/// </summary>
		private string _ang( string var_x )
		{
			try 
			{
				return ( (( var_x == "" ? 0d : double.Parse(var_x, cul)) - System.Math.Floor (( ( ( var_x == "" ? 0d : double.Parse(var_x, cul))) / 360d ))  * 360d ))    .ToString( cul);
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_ang");
				return "";
			}
		}
		
		private string _txtgpsraw_keypress( string var_key )
		{
			try 
			{
				// Any key toggles the raw view, which turns the $GPGGA display in _timer1_tick on
				// or off.
				_txtgpsraw.Visible = !_txtgpsraw.Visible;
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_txtgpsraw_keypress");
				return "";
			}
		}

		private string _buttorigin_click( )
		{
			string var_r = "";

			try 
			{
				// _signallost("1") returning "true" ends the handler without changing the origin.
				if ((( _signallost("1").ToLower( cul)) ==("true")))
				{
					return "";
				}
				if (CompareEqual(var_origin,"1"))
				{
					var_r = ((int)System.Windows.Forms.MessageBox.Show("Point of origin alreday set. Reset it to present position?", " GPS Status", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1))  .ToString( cul);
					if (CompareEqual(var_r,7.ToString()))
					{
						return "";
					}
				}
				// The origin takes the latest position and the walked distance restarts at 0.
				var_ogn_lat = var_new_lat;
				var_ogn_lon = var_new_lon;
				var_wdist = "0";
				// false opens the file for overwrite, so origin.txt always holds just the latitude
				// line followed by the longitude line.
				htStreams.Add("c1",new CStreamWriter(System.IO.Path.Combine( b4pdir , "origin.txt") , false , System.Text.Encoding.UTF8));
				((System.IO.StreamWriter) htStreams["c1"]).WriteLine( var_ogn_lat );
				((System.IO.StreamWriter) htStreams["c1"]).WriteLine( var_ogn_lon );
				if (htStreams.Contains("c1")) {((IStream) htStreams["c1"]).Close(); htStreams.Remove("c1");System.GC.Collect();}
				var_origin = "1";
				System.Windows.Forms.MessageBox.Show("Present coordinates set as point of Origin.", " GPS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_buttorigin_click");
				return "";
			}
		}
		
		private string _mnuwaypoint_click( )
		{
			try 
			{
				_buttwaypoint_click() ;					
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_mnuwaypoint_click");
				return "";
			}
		}
		
		private string _imgsat_click( )
		{
			try 
			{
				// Setting var_raw to "1" makes each later tick of _timer1_tick also pass data to
				// _gpsgethdop.
				var_raw = "1";
				_frmgpsraw.show() ;
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_imgsat_click");
				return "";
			}
		}

		private string _buttweadelete_click( )
		{
			string var_im = "";

			try 
			{
				// A single remaining location cannot be deleted.
				if ((( _cmbweather.Items.Count ) == ( 1 )))
				{
					System.Windows.Forms.MessageBox.Show("The last record cannot be deleted.", " Weather Locations", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					return "";
				}
				var_im = ( (int)System.Windows.Forms.MessageBox.Show("Sure to delete " + (string) _tblwea.GetCell((_tblwea.TableStyles[0].GridColumnStyles[1-1]).MappingName,( _cmbweather.SelectedIndex ) ,true) + ("?"), " Weather Locations", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1)).ToString(cul);
				if (CompareEqual(var_im,7.ToString())) 
				{
					return "";
				}
				// Deletes by combo position, which relies on the combo listing rows in DefaultView
				// order. AcceptChanges commits the deletion before the combo is rebuilt from the
				// table.
				_tblwea.dataTable.DefaultView[ _cmbweather.SelectedIndex].Delete() ;
				_tblwea.dataTable.AcceptChanges() ;
				_reloadweathercombo();
				return "";
			} 
			catch (System.Exception e) 
			{
				ShowError(e,"_buttweadelete_click");
				return "";
			}
		}
		
		/// <summary>
		/// Returns the device owner name from the registry, or "" on a desktop build. On failure
		/// the catch block re-enters once with the flag set to 1, and that re-entry returns "".
		/// </summary>
		private string _getownername()
		{
			string var_i = "";
			string var_name = "";
			int err_var = 0;

			try 
			{
				if (err_getownername > 0)
				{
					var_name = localVars[1];
					var_i = localVars[0];
					if (err_getownername == 1) {err_getownername = 0; return "";}
				}
				if ((( cPPC))==("false")) 
				{
					return "";
				}
				err_var = 1;
				// The hexadecimal value is passed to _reg.RootKey before the owner value is read.
				_reg.RootKey( 0x80000001);
				var_zti = _reg.GetValue("ControlPanel\\Owner\\", "Owner");
				var_i = "0";
				// Walks the byte array two at a time, from index 0 up to its last index.
				while (((( double.Parse(var_i, cul) )) <= (((System.Array) var_zti).GetLength(1 - 1) - 1)))
				{
					// A zero byte ends the name early; otherwise the walk stops at the end of the
					// array.
					if (CompareEqual(((byte[]) var_zti)[( int )(( var_i == "" ? 0d : double.Parse(var_i, cul) ) )].ToString( cul), "0"))
					{
						break;
					}
					// Each even-index byte becomes one character and the odd bytes are skipped, so
					// bytes 41 00 42 00 00 00 give "AB".
					var_name = ( var_name + ( (char)( ushort )( ((byte[]) var_zti)[( int )(( var_i == "" ? 0d : double.Parse(var_i, cul) ) )] ) )  ).ToString( cul);
					var_i = ( double.Parse(var_i, cul) + 2).ToString(cul);
				}
				return var_name;
			} 
			catch (System.Exception e) 
			{
				// Any failure after err_var is set, such as a value that is not a byte array,
				// re-enters with the locals saved, and the re-entry returns "".
				if (err_var > 0)
				{
					lastError = e;
					err_getownername = err_var;
					localVars = new string[]{var_i, var_name};
					return _getownername();
				}
				ShowError(e,"_getownername");
				return "";
			}
		}
	}
}
