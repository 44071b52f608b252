/*
 * Handlers for the GPS form. The world-map update draws a 240-by-140 map image, marks the stored
 * position and positions for the Sun and Moon, and lists their data in a label. The other handlers
 * show help, decide whether closing the form hides panels or exits, and mark keys as handled in a
 * text box. They share numeric state held as culture-formatted strings, where an empty string
 * counts as zero. Each handler returns an empty string and passes any exception to ShowError under
 * its own name.
 */
using System;
using System.Drawing;
namespace Telnorel
{
	public partial class b4p
	{
		
		private  string _mnuworldupdate_click()
		 {
			try
			{
				
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
string var_strout = "";
string var_x = "";
string var_y = "";
string var_maplon = "";
// The stored latitude var_gb and longitude var_gl are scaled by var_rad before formatting; an
// empty field reads as 0 here and below.
var_strout = "Latitude: " + _gps2degrees((((var_gb == "") ? 0 : double.Parse(var_gb, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul)) + "\r\n";
var_strout = var_strout + "Longitude: " + _gps2degrees((((var_gl == "") ? 0 : double.Parse(var_gl, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul)) + "\r\n";
var_strout = var_strout + "Time Zone: " + var_zt + "H, DST: " + var_sv + "H\r\n";
_frmworldmap.drawImage(_frmworldmap.graphics, Other.GetBitmapFromString("worldmap.gif"), 0, 20, 240, 140);
// The factor 0.6667 turns degrees into pixels: a longitude of 180 gives an x of about 120, so
// longitudes span 0 to 240 around x 120, and a latitude of 90 gives about 60 pixels above or below
// y 80.
var_x = (((((var_gl == "") ? 0 : double.Parse(var_gl, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))) * 0.6667)).ToString(cul);
var_y = (((((var_gb == "") ? 0 : double.Parse(var_gb, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))) * 0.6667)).ToString(cul);
// Screen y grows downward, so a positive longitude moves the marker right (120 + x) and a positive
// latitude moves it up (80 - y).
_frmworldmap.circle(_frmworldmap.graphics, (int)((120 + ((var_x == "") ? 0 : double.Parse(var_x, cul)))), (int)((80 - ((var_y == "") ? 0 : double.Parse(var_y, cul)))), 2, Color.FromArgb(unchecked((int)0xFFFF0000)), true);
_frmworldmap.drawString(_frmworldmap.graphics, "GPS", 8, (int)((120 + ((var_x == "") ? 0 : double.Parse(var_x, cul)) - 10)), (int)((80 - ((var_y == "") ? 0 : double.Parse(var_y, cul)) + 3)), 400, 400, Color.FromArgb(unchecked((int)0xFFFF0000)));
// The date, position, conversion and azimuth steps run in this order before var_ho, var_sl,
// var_raz and var_dez are read below.
_juliandate(DateTime.Now.Ticks.ToString(cul));
_sunposition();
_ecliptic2equator(var_l_sun, var_b_sun);

_azimuth(var_raz, var_dez);
var_strout = var_strout + "Sun altitude: " + Math.Round(((var_ho == "") ? 0 : double.Parse(var_ho, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul)), 2).ToString(cul) + "°" + "\r\n";
// The map longitude is var_sl minus var_raz minus var_gl, passed through _pai and then scaled by
// var_rad.
var_maplon = _pai((((var_sl == "") ? 0 : double.Parse(var_sl, cul)) - ((var_raz == "") ? 0 : double.Parse(var_raz, cul)) - ((var_gl == "") ? 0 : double.Parse(var_gl, cul))).ToString(cul));
var_maplon = (double.Parse(var_maplon, cul) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul);
// A single wrap brings values just past ±180 back into range: 200 becomes -160, and -190 becomes
// 170.
if ((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) > 180)
{
var_maplon = (((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) - 360)).ToString(cul);
}
if ((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) < -180)
{
var_maplon = (((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) + 360)).ToString(cul);
}
var_x = (((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) * 0.6667)).ToString(cul);
var_y = (((((var_dez == "") ? 0 : double.Parse(var_dez, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))) * 0.6667)).ToString(cul);
// Unlike the GPS marker, this x is subtracted from 120, so a positive map longitude lands left of
// the centre.
_frmworldmap.circle(_frmworldmap.graphics, (int)((120 - ((var_x == "") ? 0 : double.Parse(var_x, cul)))), (int)((80 - ((var_y == "") ? 0 : double.Parse(var_y, cul)))), 4, Color.FromArgb(unchecked((int)0xFFFFFF00)), true);
_frmworldmap.drawString(_frmworldmap.graphics, "Sun", 8, (int)((120 - ((var_x == "") ? 0 : double.Parse(var_x, cul)) - 10)), (int)((80 - ((var_y == "") ? 0 : double.Parse(var_y, cul)) + 5)), 400, 400, Color.FromArgb(unchecked((int)0xFFFFFF00)));
// The Moon pass reuses var_maplon, var_x and var_y from the Sun pass and repeats its steps, with a
// white marker and a wider label offset.
_moonposition();

_ecliptic2equator(var_l_moon, var_b_moon);

_azimuth(var_raz, var_dez);
var_strout = var_strout + "Moon altitude: " + Math.Round(((var_ho == "") ? 0 : double.Parse(var_ho, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul)), 2).ToString(cul) + "°" + "\r\n";
var_maplon = _pai((((var_sl == "") ? 0 : double.Parse(var_sl, cul)) - ((var_raz == "") ? 0 : double.Parse(var_raz, cul)) - ((var_gl == "") ? 0 : double.Parse(var_gl, cul))).ToString(cul));
var_maplon = (double.Parse(var_maplon, cul) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul);
if ((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) > 180)
{
var_maplon = (((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) - 360)).ToString(cul);
}
if ((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) < -180)
{
var_maplon = (((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) + 360)).ToString(cul);
}
var_x = (((var_maplon == "" ? 0 : double.Parse(var_maplon, cul)) * 0.6667)).ToString(cul);
var_y = (((((var_dez == "") ? 0 : double.Parse(var_dez, cul)) * ((var_rad == "") ? 0 : double.Parse(var_rad, cul))) * 0.6667)).ToString(cul);
_frmworldmap.circle(_frmworldmap.graphics, (int)((120 - ((var_x == "") ? 0 : double.Parse(var_x, cul)))), (int)((80 - ((var_y == "") ? 0 : double.Parse(var_y, cul)))), 4, Color.FromArgb(unchecked((int)0xFFFFFFFF)), true);
_frmworldmap.drawString(_frmworldmap.graphics, "Moon", 8, (int)((120 - ((var_x == "") ? 0 : double.Parse(var_x, cul)) - 15)), (int)((80 - ((var_y == "") ? 0 : double.Parse(var_y, cul)) + 5)), 400, 400, Color.FromArgb(unchecked((int)0xFFFFFFFF)));
_labw.Text = var_strout;
System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "_mnuworldupdate_click");
			}
			return "";
		}
		
		private  string _butthelp_click()
		 {
			try
			{
				
// Opens the help form, using the same return and error pattern as the other handlers.
_frmhelp.show();
return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "_butthelp_click");
			}
			return "";
		}
		
		private  string _frmgps_close()
		 {
			try
			{
				
// Visibility is compared as lowercased text. If either the raw text box or the settings panel is
// showing, closing hides both and cancels the close instead of exiting.
if (_txtgpsraw.Visible.ToString(cul).ToLower(cul) == "true" || _pansetting.Visible.ToString(cul).ToLower(cul) == "true")
{
_txtgpsraw.Visible = false;
_pansetting.Visible = false;
_frmgps.cancelClose = true;
}
else
{
_exitprogram();
}
return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "_frmgps_close");
			}
			return "";
		}
		
		private  string _txtweadata_keypress(string var_key)
		 {
			try
			{
				
// Every key is marked handled, whatever var_key holds.
_txtweadata.handled = true;
return "";
			}
			catch(Exception ex)
			{
				ShowError(ex, "_txtweadata_keypress");
			}
			return "";
		}
	}
}
