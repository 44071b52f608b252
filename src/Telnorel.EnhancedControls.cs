// The Basic runtime's windows and controls, on Windows Forms. A control's events run the sub of
// the program named _<control>_<event>, with the arguments that sub takes; a control with no such
// sub does nothing.
namespace Telnorel.EnhancedControls {
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Telnorel;

	public interface IEnhancedControl {
		void AddRunTimeEvent(String eventName, String subName);
	}

	/// <summary>
	/// Binds the program's subs to events. htShemotAzamim holds the name of each library object,
	/// whose events are attached to MetapelEruim.
	/// </summary>
	public class CEnhancedObject {
		b4p b4p;
		public Hashtable htShemotAzamim = new Hashtable();
		public CEnhancedObject(b4p b4p) {
			this.b4p = b4p;
		}
		/// <summary>
		/// Runs the sub bound to that event of the object with that name. Missing arguments are
		/// passed as "". The sub found for each event is kept in b4p.htSubs.
		/// </summary>
		public void RunEvent(String name, String eventName, params String[] args) {
			String key = name + "_" + eventName.ToLower();
			if (!b4p.htSubs.Contains(key)) b4p.htSubs[key] = FindSub(key);
			MethodInfo sub = (MethodInfo)b4p.htSubs[key];
			if (sub == null) return;
			object[] values = new object[sub.GetParameters().Length];
			for (int i = 0; i < values.Length; i++) values[i] = i < args.Length ? args[i] : "";
			sub.Invoke(b4p, values);
		}
		/// <summary>
		/// Runs _selectionchanged with the index and the item's text; a selection cleared to -1
		/// runs nothing.
		/// </summary>
		public void RunSelection(String name, int index, object item) {
			if (index >= 0) RunEvent(name, "selectionchanged", index.ToString(b4p.cul), item.ToString());
		}
		MethodInfo FindSub(String subName) {
			return typeof(b4p).GetMethod(subName.ToLower(), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		}
		/// <summary>
		/// The handler of the library objects' events: runs the sub of the object's event.
		/// </summary>
		public void MetapelEruim(object sender, EventArgs e) {
			String name = (String)htShemotAzamim[sender];
			if (name == null) return;
			foreach (EventInfo ev in sender.GetType().GetEvents()) RunEvent(name, ev.Name);
		}
		public object GetControlStringOrRef(String name) {
			return b4p.htControls["_" + name.ToLower()];
		}
		/// <summary>
		/// Makes that event of the object run subName instead.
		/// </summary>
		public void AddRunTimeEvent(object obj, String name, String eventName, String subName) {
			b4p.htSubs[name + "_" + eventName.ToLower()] = FindSub(subName);
			if (!(obj is IEnhancedControl)) {
				htShemotAzamim[obj] = name;
				obj.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase).AddEventHandler(obj, new EventHandler(MetapelEruim));
			}
		}
	}

	/// <summary>
	/// A window with a drawing layer the size of its client area under its controls. What is
	/// drawn on graphics stays until drawn over; with ForeLayer a second layer, foreGraphics, is
	/// shown over it, clear where it holds b4p.transColor.
	/// </summary>
	public class CEnhancedForm : Form, IEnhancedControl {
		public b4p b4p;
		public Graphics graphics;
		public Graphics foreGraphics;
		public bool cancelClose;
		Bitmap layer;
		Bitmap foreLayer;
		public CEnhancedForm(b4p b4p, String name, String text) {
			this.b4p = b4p;
			Name = name;
			Text = text;
			ClientSize = new Size(240, 270);
			StartPosition = FormStartPosition.Manual;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			layer = new Bitmap(240, 270);
			graphics = Graphics.FromImage(layer);
			graphics.Clear(Color.White);
		}
		public bool ForeLayer {
			get { return foreLayer != null; }
			set {
				if (!value) { foreLayer = null; foreGraphics = null; }
				else if (foreLayer == null) {
					foreLayer = new Bitmap(240, 270);
					foreGraphics = Graphics.FromImage(foreLayer);
					foreGraphics.Clear(b4p.transColor);
				}
				Invalidate();
			}
		}
		/// <summary>
		/// The first form shown is the main form, which Application.Run shows; later calls show
		/// and raise the form.
		/// </summary>
		public void show() {
			if (b4p.mainForm == null) {
				b4p.mainForm = this;
				b4p.shownForm = this;
			}
			Show();
			BringToFront();
		}
		public void drawImage(Graphics g, Image image, int x, int y) {
			g.DrawImage(image, x, y, image.Width, image.Height);
			Invalidate();
		}
		public void drawImage(Graphics g, Image image, int x1, int y1, int x2, int y2) {
			g.DrawImage(image, Rectangle.FromLTRB(x1, y1, x2, y2));
			Invalidate();
		}
		public void drawString(Graphics g, String text, double size, int x1, int y1, int x2, int y2, Color color) {
			using (Font font = new Font(FontFamily.GenericSansSerif, (float)size))
			using (Brush brush = new SolidBrush(color)) {
				g.DrawString(text, font, brush, RectangleF.FromLTRB(x1, y1, x2, y2));
			}
			Invalidate();
		}
		/// <summary>
		/// Basic's Line: a line, or with box a rectangle, filled with fill.
		/// </summary>
		public void line(Graphics g, int x1, int y1, int x2, int y2, Color color, bool box, bool fill) {
			Rectangle r = Rectangle.FromLTRB(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2));
			if (fill) using (Brush brush = new SolidBrush(color)) g.FillRectangle(brush, r);
			else if (box) using (Pen pen = new Pen(color)) g.DrawRectangle(pen, r);
			else using (Pen pen = new Pen(color)) g.DrawLine(pen, x1, y1, x2, y2);
			Invalidate();
		}
		public void circle(Graphics g, int x, int y, int radius, Color color, bool fill) {
			Rectangle r = new Rectangle(x - radius, y - radius, 2 * radius, 2 * radius);
			if (fill) using (Brush brush = new SolidBrush(color)) g.FillEllipse(brush, r);
			else using (Pen pen = new Pen(color)) g.DrawEllipse(pen, r);
			Invalidate();
		}
		protected override void OnLoad(EventArgs e) {
			// A menu bar takes its height from the client area: the layer's size is kept.
			ClientSize = layer.Size;
			base.OnLoad(e);
		}
		protected override void OnPaint(PaintEventArgs e) {
			e.Graphics.DrawImageUnscaled(layer, 0, 0);
			if (foreLayer != null) {
				ImageAttributes clear = new ImageAttributes();
				clear.SetColorKey(b4p.transColor, b4p.transColor);
				e.Graphics.DrawImage(foreLayer, new Rectangle(0, 0, 240, 270), 0, 0, 240, 270, GraphicsUnit.Pixel, clear);
			}
			base.OnPaint(e);
		}
		/// <summary>
		/// The form's _close sub runs first and may keep it open with cancelClose. The main form
		/// then ends the program; any other form is only hidden, so show() opens it again.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e) {
			base.OnFormClosing(e);
			if (b4p.quitFlag) return;
			b4p.CEnhancedObject.RunEvent(Name, "close");
			if (cancelClose) {
				cancelClose = false;
				e.Cancel = true;
			} else if (this != b4p.mainForm) {
				e.Cancel = true;
				Hide();
			}
		}
		protected override void OnFormClosed(FormClosedEventArgs e) {
			base.OnFormClosed(e);
			if (this == b4p.mainForm) b4p.CloseProgram();
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, Name, eventName, subName);
		}
	}

	public class CEnhancedButton : Button, IEnhancedControl {
		b4p b4p;
		public CEnhancedButton(b4p b4p, String name) {
			this.b4p = b4p;
			Name = name;
			Click += delegate { b4p.CEnhancedObject.RunEvent(name, "click"); };
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, Name, eventName, subName);
		}
	}

	/// <summary>
	/// A button that shows MyBitmap with its text over it.
	/// </summary>
	public class CEnhancedImageButton : CEnhancedButton {
		public CEnhancedImageButton(b4p b4p, String name) : base(b4p, name) {
			FlatStyle = FlatStyle.Flat;
			BackgroundImageLayout = ImageLayout.Stretch;
		}
		public Image MyBitmap {
			get { return BackgroundImage; }
			set { BackgroundImage = value; }
		}
	}

	public class CEnhancedLabel : Label {
		public CEnhancedLabel(b4p b4p, String name) {
			Name = name;
		}
	}

	/// <summary>
	/// A _keypress sub that sets handled swallows the key. A typed line break reaches the
	/// program as "\r\n", as on Windows (Mono gives "\n").
	/// </summary>
	public class CEnhancedTextBox : TextBox, IEnhancedControl {
		b4p b4p;
		public bool handled;
		public override String Text {
			get { return base.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"); }
			set { base.Text = value; }
		}
		public CEnhancedTextBox(b4p b4p, String name) {
			this.b4p = b4p;
			Name = name;
			KeyPress += delegate(object sender, KeyPressEventArgs e) {
				handled = false;
				b4p.CEnhancedObject.RunEvent(name, "keypress", e.KeyChar.ToString());
				e.Handled = handled;
			};
			GotFocus += delegate { b4p.CEnhancedObject.RunEvent(name, "gotfocus"); };
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, Name, eventName, subName);
		}
	}

	/// <summary>
	/// _selectionchanged runs also when the code sets SelectedIndex.
	/// </summary>
	public class CEnhancedCombo : ComboBox, IEnhancedControl {
		b4p b4p;
		public CEnhancedCombo(b4p b4p, String name) {
			this.b4p = b4p;
			Name = name;
			DropDownStyle = ComboBoxStyle.DropDownList;
			SelectedIndexChanged += delegate {
				b4p.CEnhancedObject.RunSelection(name, SelectedIndex, SelectedItem);
			};
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, Name, eventName, subName);
		}
	}

	public class CEnhancedListBox : ListBox, IEnhancedControl {
		b4p b4p;
		public CEnhancedListBox(b4p b4p, String name) {
			this.b4p = b4p;
			Name = name;
			IntegralHeight = false;
			SelectedIndexChanged += delegate {
				b4p.CEnhancedObject.RunSelection(name, SelectedIndex, SelectedItem);
			};
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, Name, eventName, subName);
		}
	}

	public class CEnhancedCheckBox : CheckBox, IEnhancedControl {
		b4p b4p;
		public CEnhancedCheckBox(b4p b4p, String name) {
			this.b4p = b4p;
			Name = name;
			Click += delegate { b4p.CEnhancedObject.RunEvent(name, "click"); };
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, Name, eventName, subName);
		}
	}

	public class CEnhancedMenu : MenuItem, IEnhancedControl {
		b4p b4p;
		public CEnhancedMenu(b4p b4p, String name, String text) : base(text) {
			this.b4p = b4p;
			Name = name;
			Click += delegate { b4p.CEnhancedObject.RunEvent(name, "click"); };
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, Name, eventName, subName);
		}
	}

	public class CEnhancedPanel : Panel {
		public CEnhancedPanel(b4p b4p, String name) {
			Name = name;
		}
	}

	public class CEnhancedImage : PictureBox {
		public CEnhancedImage(b4p b4p, String name) {
			Name = name;
		}
	}

	public class CEnhancedTimer : Timer, IEnhancedControl {
		b4p b4p;
		String name;
		public CEnhancedTimer(b4p b4p, String name) {
			this.b4p = b4p;
			this.name = name;
			Tick += delegate { b4p.CEnhancedObject.RunEvent(name, "tick"); };
		}
		public void AddRunTimeEvent(String eventName, String subName) {
			b4p.CEnhancedObject.AddRunTimeEvent(this, name, eventName, subName);
		}
	}

	/// <summary>
	/// A grid over dataTable. Column i is named by TableStyles[0].GridColumnStyles[i].MappingName,
	/// rows count in dataTable.DefaultView order, and file names without a folder are in the
	/// program's folder.
	/// </summary>
	public class CEnhancedTable : DataGrid {
		b4p b4p;
		public DataTable dataTable = new DataTable("table");
		public CEnhancedTable(b4p b4p, String name) {
			this.b4p = b4p;
			Name = name;
		}
		/// <summary>
		/// Reads the rows of a CSV file; with createColumns the columns are made from its first
		/// line, named by the header line when headers is set.
		/// </summary>
		public void LoadCSV(String file, char separator, bool headers, bool createColumns) {
			String[] lines = File.ReadAllLines(Path.Combine(b4p.b4pdir, file));
			int first = headers ? 1 : 0;
			if (createColumns) {
				dataTable = new DataTable("table");
				String[] names = lines[0].Split(separator);
				for (int i = 0; i < names.Length; i++) dataTable.Columns.Add(headers ? names[i] : "Column" + (i + 1));
				DataGridTableStyle style = new DataGridTableStyle();
				style.MappingName = dataTable.TableName;
				foreach (DataColumn column in dataTable.Columns) {
					DataGridTextBoxColumn columnStyle = new DataGridTextBoxColumn();
					columnStyle.MappingName = column.ColumnName;
					columnStyle.HeaderText = column.ColumnName;
					style.GridColumnStyles.Add(columnStyle);
				}
				TableStyles.Clear();
				TableStyles.Add(style);
				DataSource = dataTable;
			}
			for (int i = first; i < lines.Length; i++) if (lines[i] != "") dataTable.Rows.Add(lines[i].Split(separator));
		}
		public void SaveCSV(String file, char separator, bool headers) {
			using (StreamWriter writer = new StreamWriter(Path.Combine(b4p.b4pdir, file))) {
				String[] cells = new String[dataTable.Columns.Count];
				if (headers) {
					for (int i = 0; i < cells.Length; i++) cells[i] = dataTable.Columns[i].ColumnName;
					writer.WriteLine(String.Join(separator.ToString(), cells));
				}
				foreach (DataRowView row in dataTable.DefaultView) {
					for (int i = 0; i < cells.Length; i++) cells[i] = row[i].ToString();
					writer.WriteLine(String.Join(separator.ToString(), cells));
				}
			}
		}
		public void AddRow(params object[] values) {
			dataTable.Rows.Add(values);
		}
		/// <summary>
		/// The cell's text, or with asString false its number.
		/// </summary>
		public object GetCell(String column, int row, bool asString) {
			String text = dataTable.DefaultView[row][column].ToString();
			if (asString) return text;
			return double.Parse(text, b4p.cul);
		}
	}
}
