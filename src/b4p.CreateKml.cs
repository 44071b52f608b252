 /*
  * Writes a single-placemark KML file, writes the closing parts of GPX waypoint and track files,
  * converts a pair of angles with spherical trigonometry, and handles two small form events. The
  * fields var_ggb, var_ggl and var_ggh hold the last position as strings. The stop handler fills
  * them and the KML writer reads them. Open writers are kept in htStreams under the keys c1 to c4,
  * and each one is closed and removed after its last write. Every method returns an empty string
  * and passes any exception to ShowError along with its own name.
  */
 using System;
using System.IO;
using System.Windows.Forms;

namespace Telnorel
{
public partial class b4p {

 /// <summary>
 /// Its results are not returned but stored in the fields var_az and var_ho; the returned string is
 /// always empty. The inputs, together with the fields var_sl and var_gb, are strings parsed with
 /// cul, and an empty string counts as 0. Math.Sin and Math.Cos take radians.
 /// </summary>
 private string _azimuth(string var_r,string var_d) {
 string _azimuth=""; {
 	string az1="";
	string az2="";
	string az3="";
	try {
		
		
		// az1 = -cos(d)·sin(sl−r), az2 = sin(d)·cos(gb) − cos(d)·cos(sl−r)·sin(gb), and az3 =
		// sin(d)·sin(gb) + cos(d)·cos(sl−r)·cos(gb). Each is kept as a cul-formatted string.
		az1=(-Math.Cos(var_d==""?0:double.Parse(var_d,cul))*Math.Sin((var_sl==""?0:double.Parse(var_sl,cul))-(var_r==""?0:double.Parse(var_r,cul)))).ToString(cul);
		az2=(Math.Sin(var_d==""?0:double.Parse(var_d,cul))*Math.Cos(var_gb==""?0:double.Parse(var_gb,cul))-Math.Cos(var_d==""?0:double.Parse(var_d,cul))*Math.Cos((var_sl==""?0:double.Parse(var_sl,cul))-(var_r==""?0:double.Parse(var_r,cul)))*Math.Sin(var_gb==""?0:double.Parse(var_gb,cul))).ToString(cul);
		az3=(Math.Sin(var_d==""?0:double.Parse(var_d,cul))*Math.Sin(var_gb==""?0:double.Parse(var_gb,cul))+Math.Cos(var_d==""?0:double.Parse(var_d,cul))*Math.Cos((var_sl==""?0:double.Parse(var_sl,cul))-(var_r==""?0:double.Parse(var_r,cul)))*Math.Cos(var_gb==""?0:double.Parse(var_gb,cul))).ToString(cul);
		
		var_az=_atnq(az1,az2);
		// var_ho is atan(az3 / √(az1²+az2²)). For example, with d=0, r=sl and gb=0, we get az1=0,
		// az2=0 and az3=1, so the divisor is 0, atan(+∞) gives π/2, and no exception is raised.
		var_ho=Math.Atan((az3==""?0:double.Parse(az3,cul))/Math.Sqrt((az1==""?0:double.Parse(az1,cul))*(az1==""?0:double.Parse(az1,cul))+(az2==""?0:double.Parse(az2,cul))*(az2==""?0:double.Parse(az2,cul)))).ToString(cul);
		
 		return _azimuth;
	} catch(Exception e) {
		ShowError(e,"_azimuth");
	}
 return _azimuth; }

}


 private string _mnuworld_click() {
 string _mnuworld_click=""; {
try {
	// The update handler runs before the map form is shown, so the map opens with whatever that
	// handler sets.
	_mnuworldupdate_click() ;
	_frmworldmap.show() ;
			
 	return _mnuworld_click;
} catch(Exception e) {
	ShowError(e,"_mnuworld_click");
}
 return _mnuworld_click; }

}

 private string _buttwptstop_click() {
 string _buttwptstop_click=""; {
 string mres="";
	string var_finish="";
	try {
		mres=((int)MessageBox.Show("Stop track and waypoint recording?"," Tracks and Waypoints",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)).ToString(cul);
		// The dialog result is cast to int; 7 is DialogResult.No, and it leaves recording
		// untouched.
		if(CompareEqual(mres,"7")) {
			return _buttwptstop_click;
		}
		_labmark.Left=_buttwptstop.Left;
		_frmwaypoint.Refresh();
		_timer2.Enabled=false;
		// The current position is frozen into the shared var_ggb/var_ggl/var_ggh fields, which
		// later feed both this finish waypoint and the KML placemark.
		var_ggb=var_geo_lat;
		var_ggl=var_geo_lon;
		var_ggh=var_geo_alt;
		// The conversion takes longitude first and then latitude, which is the reverse of the
		// field order used elsewhere.
		if(_chktokyo.Checked.ToString(cul).ToLower(cul)=="true") {
			_tokyo2wgs84(var_ggl,var_ggb);
		}
		var_wpt="0";
		// This is GPX waypoint markup, with lat and lon as attributes and a UTC timestamp built as
		// date + "T" + time + "Z".
		var_finish="  <wpt lat="+'"'.ToString(cul)+var_ggb+'"'.ToString(cul)+" lon="+'"'.ToString(cul)+var_ggl+'"'.ToString(cul)+">\r\n";
		var_finish+="    <ele>"+var_ggh+"</ele>\r\n";
		var_finish+="    <time>"+_gps2date(_gps.UTCDate)+"T"+_gps2time(_gps.UTCTime)+"Z</time>\r\n";
		var_finish+="    <name>Finish</name>\r\n";
		var_finish+="    <sym>http://www.torvetro.net/gooicons/finish.png</sym>\r\n";
		var_finish+="  </wpt>";
		// The finish waypoint and the closing </gpx> are written to c3 before its Contains check,
		// so c3 must already be open. Without it, the Hashtable lookup yields null, the write
		// throws, and the catch reports it.
		var_finish+="</gpx>";
		((System.IO.StreamWriter)htStreams[("c3")]).WriteLine(var_finish)	;
		if(htStreams.Contains("c3")) {
			((IStream)htStreams["c3"]).Close();
			htStreams.Remove("c3");
			GC.Collect();
		}
		// c2 is closed without any closing text, while c4 first receives the trkseg, trk and gpx
		// end tags and is then closed.
		if(htStreams.Contains("c2")) {
			((IStream)htStreams["c2"]).Close();
			htStreams.Remove("c2");
			GC.Collect();
		}
		((System.IO.StreamWriter)htStreams[("c4")]).WriteLine("    </trkseg>\r\n  </trk>\r\n</gpx>")	;
		if(htStreams.Contains("c4")) {
			((IStream)htStreams["c4"]).Close();
			htStreams.Remove("c4");
			GC.Collect();
		}
		_labtrack.Text="Track recording finished.\r\nSelect another file name and press [Activate] for a new track or press (ok) to close track recording.";
		MessageBox.Show("Track and waypoint files saved."," Tracks and Waypoints",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
		_buttwptstop.Enabled=false;
		_buttwptpause.Enabled=false;
		_buttwptactivate.Enabled=true;
		_buttwptpause.Text="Pause";
		_txtwptname.Enabled=true;
		_cmbwptname.Enabled=true;
		// These controls restore the pre-recording state, so Activate is the only way to start a
		// new track, and var_tracking becomes the string "false".
		var_tracking="false";
		return _buttwptstop_click;
	} catch(Exception e) {
		ShowError(e,"_buttwptstop_click");
	}
 return _buttwptstop_click; }

}

 private string _lstfiles_selectionchanged(string var_index,string var_value) {
 string _lstfiles_selectionchanged=""; {
 try {
	// The index is parsed as a double and truncated, so "2.7" selects item 2 and an empty string
	// selects item 0. An out-of-range index throws into the catch.
	var_curfile=_alfiles[(int)(var_index==""?0:double.Parse(var_index,cul))].ToString();
	_fileopenshow() ;
	
 	return _lstfiles_selectionchanged;
} catch(Exception e) {
	ShowError(e,"_lstfiles_selectionchanged");
}
 return _lstfiles_selectionchanged; }

}

 private string _createkml() {
 string _createkml=""; {
 string var_server="";
	string mres="";
	string var_description="";
	string var_new="";
	string var_link="";
	string var_gooname="";
	try {
		// Path.Combine returns its second argument when that argument is rooted, so with an
		// absolute b4pdir the existence check and the writer both use var_gooname as built.
		Directory.CreateDirectory(Path.Combine(b4pdir,"documents\\"+_txtdocument.Text))	;
		var_gooname=b4pdir+"\\documents\\"+_txtdocument.Text+"\\"+_txtgooname.Text+".kml";
		if(File.Exists(Path.Combine(b4pdir,var_gooname))==true) {
			mres=((int)MessageBox.Show("File exists. Overwrite?"," KML",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)).ToString(cul);
			// Choosing No (7) aborts before anything is written; choosing Yes falls through, and
			// the writer below truncates the file because append is false.
			if(CompareEqual(mres,"7")) {
				return _createkml;
			}
		}
		var_server=_txtserver.Text;
		if(CompareEqual(var_server,"")==false) {
			
			if(var_server[var_server.Length-1].ToString(cul)!="/") {
				var_server=var_server+"/";
			}
		}
		var_description=_txtdescription.Text;
		// Line breaks become HTML breaks because the description is placed inside a CDATA block as
		// HTML.
		var_description=var_description.Replace("\r\n","<br />");
		var_new="<?xml version="+'"'.ToString(cul)+"1.0"+'"'.ToString(cul)+" encoding="+'"'.ToString(cul)+"UTF-8"+'"'.ToString(cul)+"?>\r\n";
		var_new+="<kml xmlns="+'"'.ToString(cul)+"http://earth.google.com/kml/2.2"+'"'.ToString(cul)+">\r\n";
		var_new+="<Document>\r\n";
		// Only the document name and the title are XML-escaped. The description, author and photo
		// go raw into the CDATA block, so a "]]>" in them would end it early.
		var_new+="\t<name>"+System.Security.SecurityElement.Escape(_txtdocument.Text)+"</name>\r\n";
		var_new+="\t<Style id="+'"'.ToString(cul)+"sn_icon52"+'"'.ToString(cul)+">\r\n";
		var_new+="\t\t<IconStyle>\r\n";
		var_new+="\t\t\t<color>ffffaa55</color>\r\n";
		var_new+="\t\t\t<Icon>\r\n";
		var_new+="\t\t\t\t<href>http://maps.google.com/mapfiles/kml/pal3/icon52.png</href>\r\n";
		var_new+="\t\t\t</Icon>\r\n";
		var_new+="\t\t\t<hotSpot x="+'"'.ToString(cul)+"0.5"+'"'.ToString(cul)+" y="+'"'.ToString(cul)+"0"+'"'.ToString(cul)+" xunits="+'"'.ToString(cul)+"fraction"+'"'.ToString(cul)+" yunits="+'"'.ToString(cul)+"fraction"+'"'.ToString(cul)+"/>\r\n";
		var_new+="\t\t</IconStyle>\r\n";
		var_new+="\t\t<LabelStyle>\r\n";
		var_new+="\t\t\t<color>ff00ffff</color>\r\n";
		var_new+="\t\t</LabelStyle>\r\n";
		var_new+="\t\t<ListStyle>\r\n";
		var_new+="\t\t</ListStyle>\r\n";
		var_new+="\t</Style>\r\n";
		// Both states of the style map use the same icon and colours; the highlight style only
		// adds an explicit scale of 1.0.
		var_new+="\t<StyleMap id="+'"'.ToString(cul)+"msn_icon52"+'"'.ToString(cul)+">\r\n";
		var_new+="\t\t<Pair>\r\n";
		var_new+="\t\t\t<key>normal</key>\r\n";
		var_new+="\t\t\t<styleUrl>#sn_icon52</styleUrl>\r\n";
		var_new+="\t\t</Pair>\r\n";
		var_new+="\t\t<Pair>\r\n";
		var_new+="\t\t\t<key>highlight</key>\r\n";
		var_new+="\t\t\t<styleUrl>#sh_icon52</styleUrl>\r\n";
		var_new+="\t\t</Pair>\r\n";
		var_new+="\t</StyleMap>\r\n";
		var_new+="\t<Style id="+'"'.ToString(cul)+"sh_icon52"+'"'.ToString(cul)+">\r\n";
		var_new+="\t\t<IconStyle>\r\n";
		var_new+="\t\t\t<color>ffffaa55</color>\r\n";
		var_new+="\t\t\t<scale>1.0</scale>\r\n";
		var_new+="\t\t\t<Icon>\r\n";
		var_new+="\t\t\t\t<href>http://maps.google.com/mapfiles/kml/pal3/icon52.png</href>\r\n";
		var_new+="\t\t\t</Icon>\r\n";
		var_new+="\t\t\t<hotSpot x="+'"'.ToString(cul)+"0.5"+'"'.ToString(cul)+" y="+'"'.ToString(cul)+"0"+'"'.ToString(cul)+" xunits="+'"'.ToString(cul)+"fraction"+'"'.ToString(cul)+" yunits="+'"'.ToString(cul)+"fraction"+'"'.ToString(cul)+"/>\r\n";
		var_new+="\t\t</IconStyle>\r\n";
		var_new+="\t\t<LabelStyle>\r\n";
		var_new+="\t\t\t<color>ff00ffff</color>\r\n";
		var_new+="\t\t</LabelStyle>\r\n";
		var_new+="\t\t<ListStyle>\r\n";
		var_new+="\t\t</ListStyle>\r\n";
		var_new+="\t</Style>\r\n";
		var_new+="\t<Placemark>\r\n";
		var_new+="\t\t<name>"+System.Security.SecurityElement.Escape(_txttitle.Text)+"</name>\r\n";
		if(_txtphoto.Text!="") {
			var_link="<img src="+'"'.ToString(cul)+var_server+_txtphoto.Text.ToLower(cul)+'"'.ToString(cul)+" />";
		} else {
			var_link="";
		}
		var_new+="\t\t<description><![CDATA["+var_link+"<br /><br />"+var_description+"\r\n";
		if(_chkaddnamedate.Checked.ToString(cul).ToLower(cul)=="true") {
			var_new+="<br /><br />Author: "+_txtauthor.Text+"<br />\r\n";
			if(_chkampm.Checked.ToString(cul).ToLower(cul)=="true") {
				// These calls set the shared dateFormat and timeFormat fields. "mm/dd/yyyy"
				// becomes "MM/dd/yyyy", while "hh:mm:ss tt" has no uppercase M, S or T and so
				// stays a 12-hour format with an AM/PM marker. The else branch gives "dd/MM/yyyy"
				// and "HH:mm:ss".
				dateFormat="mm/dd/yyyy".ToLower(cul).Replace("m","M");
				timeFormat="hh:mm:ss tt".Replace("M","m").Replace("S","s").Replace("T","t");
			} else {
				dateFormat="dd/mm/yyyy".ToLower(cul).Replace("m","M");
				timeFormat="HH:mm:ss".Replace("M","m").Replace("S","s").Replace("T","t");
			}
			// The offset text and var_sv are appended as stored; only the local clock is formatted
			// here.
			var_new+="Date: "+DateTime.Now.ToString(dateFormat,cul)+" "+DateTime.Now.ToString(timeFormat,cul)+" GMT "+_txtzt.Text+"H  DST="+var_sv+"\r\n";
		}
		var_new+="<br /><br /><font size="+'"'.ToString(cul)+"-1"+'"'.ToString(cul)+">generated with torvetro chikyu</font><br />\r\n";
		// An enabled _timerreg adds the UNREGISTERED marker to the placemark text.
		if(_timerreg.Enabled.ToString(cul).ToLower(cul).ToLower(cul)=="true") {
			var_new+="UNREGISTERED\r\n";
		}
		var_new+="]]></description>\r\n";
		var_new+="\t\t<LookAt id="+'"'.ToString(cul)+"khLookAt532"+'"'.ToString(cul)+">\r\n";
		var_new+="\t\t\t<longitude>"+var_ggl+"</longitude>\r\n";
		var_new+="\t\t\t<latitude>"+var_ggb+"</latitude>\r\n";
		var_new+="\t\t\t<altitude>"+var_ggh+"</altitude>\r\n";
		var_new+="\t\t\t<range>3000</range>\r\n";
		var_new+="\t\t\t<tilt>0</tilt>\r\n";
		var_new+="\t\t\t<heading>0</heading>\r\n";
		var_new+="\t\t\t<altitudeMode>relativeToGround</altitudeMode>\r\n";
		var_new+="\t\t</LookAt>\r\n";
		var_new+="\t\t<styleUrl>#msn_icon52</styleUrl>\r\n";
		var_new+="\t\t<Point id="+'"'.ToString(cul)+"khPoint687"+'"'.ToString(cul)+">\r\n";
		// KML coordinates are written as longitude,latitude,altitude, with altitude fixed at 0
		// here. LookAt uses var_ggh instead.
		var_new+="\t\t\t<coordinates>"+var_ggl+","+var_ggb+",0</coordinates>\r\n";
		var_new+="\t\t</Point>\r\n";
		var_new+="\t</Placemark>\r\n";
		var_new+="</Document>\r\n";
		var_new+="</kml>\r\n";
		// htStreams.Add throws if "c1" is already present, so the key is removed again right after
		// the single write.
		htStreams.Add("c1",new CStreamWriter(Path.Combine(b4pdir,var_gooname),false,System.Text.Encoding.UTF8))	;
		((System.IO.StreamWriter)htStreams[("c1")]).WriteLine(var_new)	;
		if(htStreams.Contains("c1")) {
			((IStream)htStreams["c1"]).Close();
			htStreams.Remove("c1");
			GC.Collect();
		}
		MessageBox.Show("KML for Google Earth saved."," Placemark File",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
		return _createkml;
	} catch(Exception e) {
		ShowError(e,"_createkml");
	}
 return _createkml; }

}}}
