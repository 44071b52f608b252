/*
 * Writes small KML files into a trip folder under the program's documents folder, runs the
 * program, and checks the placemark save form, the file manager and the combine step. It checks
 * their dialogs and the files they leave behind. The saved and combined files are read after
 * ProgramRun.Start returns, and one is also parsed as XML to prove its escaping.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class PlaceTests : ProgramTest {
	static string Documents = Path.Combine(ProgramRun.Dir, "documents");

	[Fact]
	public void PlacemarkIsSavedWithTitleDescriptionAuthorDateAndPosition() {
		// The save is expected at trip/Office.kml, named after the description entry picked below.
		string file = Path.Combine(Documents, "trip/Office.kml");
		Directory.CreateDirectory(Path.Combine(Documents, "trip"));
		Place("A.kml", "Station", "35.6812", "139.7671");
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.Get<TextBox>("_txtdocument").Text = "trip";
				r.Get<TextBox>("_txtauthor").Text = "Kim";
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				r.Click("_buttsavekml");
				Assert.True(r.Get<CEnhancedForm>("_frmsavegoogle").Visible);
				r.Click("_buttgoosave");
				// Saving before any file name is set must only show the missing-name dialog.
				Assert.Equal(" Place Files|No file name specified.", r.LastDialog);
				// Picking the third entry fills the description with "Office" and a line break;
				// after the two checkboxes, the title and file name read "Office" too.
				r.Get<ComboBox>("_cmbgoocom").SelectedIndex = 2;
				Assert.Equal("Office\r\n", r.Get<TextBox>("_txtdescription").Text);
				r.Get<TextBox>("_txtdescription").Text = "one\ntwo";
				r.Click("_chkset");
				r.Click("_chkfiles");
				Assert.Equal("Office", r.Get<TextBox>("_txttitle").Text);
				Assert.Equal("Office", r.Get<TextBox>("_txtgooname").Text);
				// The ampersand must reach the file as "&amp;", which the LoadXml call and the
				// Contains checks below both rely on.
				r.Get<TextBox>("_txttitle").Text = "Office & Co";
				r.Click("_chkaddnamedate");
				r.Click("_buttgoosave");
				Assert.Equal(" Placemark File|KML for Google Earth saved.", r.LastDialog);
				// The file is replaced with "kept" so that a No answer can be seen to leave it
				// untouched. The Yes answer then saves the placemark over it again.
				File.WriteAllText(file, "kept");
				r.Answer = said => "No";
				r.Click("_buttgoosave");
				Assert.Equal(" KML|File exists. Overwrite?", r.LastDialog);
				Assert.Equal("kept", File.ReadAllText(file));
				r.Answer = said => "Yes";
				r.Click("_buttgoosave");
				r.Click("_buttgoomanage");
				r.Click("_buttcombine");
			});
		}
		string kml = File.ReadAllText(file);
		// LoadXml throws XmlException on text that is not well-formed, so this line fails the test
		// if any markup was left unescaped.
		new System.Xml.XmlDocument().LoadXml(kml);
		Assert.Contains("\t<name>trip</name>", kml);
		Assert.Contains("\t\t<name>Office &amp; Co</name>", kml);
		// The "\n" typed between one and two is written as "<br />" inside the CDATA block.
		Assert.Contains("<![CDATA[<br /><br />one<br />two\r\n", kml);
		Assert.Contains("<br /><br />Author: Kim<br />", kml);
		Assert.Matches(@"Date: \d\d/\d\d/\d{4} \d\d:\d\d:\d\d GMT ", kml);
		Assert.Contains("UNREGISTERED", kml);
		Assert.Contains("<longitude>139.7671</longitude>", kml);
		Assert.Contains("<coordinates>139.7671,35.6812,0</coordinates>", kml);
		// Combining the trip folder carries the saved placemark, still escaped, into
		// combined/trip.kml.
		Assert.Contains("\t\t<name>Office &amp; Co</name>", File.ReadAllText(Path.Combine(ProgramRun.Dir, "combined/trip.kml")));
	}

	/// <summary>
	/// Writes a one-placemark KML with "\r\n" line endings, putting lat and lon in LookAt with
	/// altitude 40 and inserting caption, lat and lon as given. The trip folder must already exist,
	/// since File.WriteAllText does not create folders.
	/// </summary>
	static void Place(string name, string caption, string lat, string lon) {
		File.WriteAllText(Path.Combine(Documents, "trip", name), "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<kml>\r\n<Document>\r\n\t<name>trip</name>\r\n"
			+ "\t<Placemark>\r\n\t\t<name>" + caption + "</name>\r\n\t\t<LookAt>\r\n\t\t\t<longitude>" + lon + "</longitude>\r\n\t\t\t<latitude>" + lat + "</latitude>\r\n"
			+ "\t\t\t<altitude>40</altitude>\r\n\t\t</LookAt>\r\n\t</Placemark>\r\n</Document>\r\n</kml>\r\n");
	}

	[Fact]
	public void FileManagerListsShowsDeletesCombinesAndOpensPlacemarks() {
		Directory.CreateDirectory(Path.Combine(Documents, "trip"));
		Place("b.kml", "Bridge", "35.6", "139.7");
		// b.kml gains a second placemark, Tower, with no LookAt, so the combined file must take
		// every placemark from one source file, not just the first.
		File.WriteAllText(Path.Combine(Documents, "trip/b.kml"), File.ReadAllText(Path.Combine(Documents, "trip/b.kml")).Replace("</Placemark>", "</Placemark>\r\n\t<Placemark>\r\n\t\t<name>Tower</name>\r\n\t</Placemark>"));
		Place("A.kml", "Station", "35.6812", "139.7671");
		Place("c.kml", "Castle", "35.7", "139.8");
		ProgramRun.Start(r => {
			r.Click("_buttgoomanage");
			Assert.True(r.Get<CEnhancedForm>("_frmfiles").Visible);
			Assert.Equal(new[] {"trip"}, r.Get<ListBox>("_lstdirs").Items.Cast<string>());
			ListBox files = r.Get<ListBox>("_lstfiles");
			// The list is expected as A, b, c, and the label already shows A.kml's caption,
			// position and altitude as written in its LookAt.
			Assert.Equal(new[] {"A.kml", "b.kml", "c.kml"}, files.Items.Cast<string>());
			Assert.Equal("Caption: Station\r\nLatitude: 35.6812°\r\nLongitude: 139.7671°\r\nAltitude: 40 m", r.Get<Label>("_labfile").Text);
			// Index 2 is c.kml. With Yes as the answer, it goes from disk and from the list, so
			// Castle must be missing from the combined file.
			files.SelectedIndex = 2;
			r.Answer = said => "Yes";
			r.Click("_buttfiledelete");
			Assert.Equal(" File Manager|Delete c.kml?", r.LastDialog);
			Assert.False(File.Exists(Path.Combine(Documents, "trip/c.kml")));
			Assert.Equal(new[] {"A.kml", "b.kml"}, files.Items.Cast<string>());
			r.Click("_buttcombine");
			Assert.StartsWith(" Chikyu|All KML files in trip combined to a single overlay as ", r.LastDialog);
			r.Click("_buttviewgoo");
			r.Click("_buttviewge");
			// The two programs started by the view buttons are checked by their command lines. The
			// map URL carries A.kml's position with each comma encoded as %2C, and the KML viewer
			// gets A.kml's full path.
			string[] calls = r.HostCalls(2);
			Assert.Contains("iexplore.exe http://maps.google.com/?q=35.6812%2C139.7671&iwloc=addr&ie=UTF8&om=&z=15&ll=35.6812%2C139.7671", calls);
			Assert.Contains("googleearth.exe " + Path.Combine(Documents, "trip/A.kml"), calls);
		});
		string combined = File.ReadAllText(Path.Combine(ProgramRun.Dir, "combined/trip.kml"));
		Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<kml>\r\n<Document>\r\n\t<name>trip</name>\r\n\t\r\n", combined.TrimStart('\uFEFF'));
		Assert.Contains("<name>Station</name>", combined);
		Assert.Contains("<name>Bridge</name>", combined);
		Assert.Contains("<name>Tower</name>", combined);
		Assert.DoesNotContain("Castle", combined);
		// The last line break expected is Environment.NewLine, which is "\r\n" on Windows and "\n"
		// elsewhere, while the lines above are matched with "\r\n".
		Assert.EndsWith("</Document>\r\n</kml>" + System.Environment.NewLine, combined);
	}
}
