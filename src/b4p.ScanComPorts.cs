/*
 * Handles several form actions: it shows stored moon values in a message box, turns GPS date and
 * time strings into display text, sets the device clock from them, lists documents, fills a COM
 * port list from registry entries, and checks a registration key. Numbers are kept in string
 * fields and parsed with the shared culture cul, with an empty string read as 0. Each method
 * returns an empty string and passes exceptions to ShowError. _gps2date and _gps2time also
 * overwrite the dateFormat and timeFormat fields, and the clock-setting handler reads those fields
 * right after calling them.
 */
namespace Telnorel {
using System;
    public partial class b4p {

        /// <summary>
        /// Builds a multi-line text from the moon fields and shows it in an information box.
        /// _timer5 is switched off before the modal box opens and switched back on after it closes.
        /// </summary>
        private string _buttcompmoon_click() {
            string var_message = "";
            string var_ph = "";
            string var_D = "";
            string var_A = "";
            string var_sd = "";
            string var_dist = "";
            string var_gk = "";
            string var_Hi = "";
            string var_txm = "";
            try {
                this._timer5.Enabled = false;
                var_message += "Azimuth: ";
                // The format string is lowercased to "n2", which does not start with "d", so the
                // first branch runs and the product var_m_az × var_rad is formatted with two
                // decimals. The other branch would cast to int before formatting.
                var_A = "N2".ToLower(cul);
                var_message += ((!var_A.StartsWith("d")) ? ((((var_m_az == "") ? 0 : double.Parse(var_m_az, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(var_A, cul) : ((int) ((((var_m_az == "") ? 0 : double.Parse(var_m_az, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul))))).ToString(var_A, cul)) + System.Convert.ToString(Convert.ToChar(176), cul) + "\r\n";
                var_message += "Altitude: ";
                var_D = "N2".ToLower(cul);
                var_message += ((!var_D.StartsWith("d")) ? ((((var_m_ho == "") ? 0 : double.Parse(var_m_ho, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(var_D, cul) : ((int) ((((var_m_ho == "") ? 0 : double.Parse(var_m_ho, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul))))).ToString(var_D, cul)) + System.Convert.ToString(Convert.ToChar(176), cul) + "\r\n";
                var_message += "Moon age: ";
                var_txm = "N2".ToLower(cul);
                // The age, phase, size and distance lines below all follow the same pattern, each
                // with its own precision. Phase uses one decimal and distance uses none ("n0"), so
                // a distance of 384400.7 is shown as 384,401 with the group separator of cul.
                var_message += ((!var_txm.StartsWith("d")) ? (((var_mage == "") ? 0 : double.Parse(var_mage, cul))).ToString(var_txm, cul) : ((int) ((var_mage == "") ? 0 : double.Parse(var_mage, cul))).ToString(var_txm, cul)) + " days\r\n";
                var_message += "Phase: ";
                var_ph = "N1".ToLower(cul);
                var_message += ((!var_ph.StartsWith("d")) ? (((var_ph_moon == "") ? 0 : double.Parse(var_ph_moon, cul))).ToString(var_ph, cul) : ((int) ((var_ph_moon == "") ? 0 : double.Parse(var_ph_moon, cul))).ToString(var_ph, cul)) + System.Convert.ToString(Convert.ToChar(176), cul) + "\r\n";
                var_message += "Size: ";
                var_sd = "N2".ToLower(cul);
                var_message += ((!var_sd.StartsWith("d")) ? (((var_sd_moon == "") ? 0 : double.Parse(var_sd_moon, cul))).ToString(var_sd, cul) : ((int) ((var_sd_moon == "") ? 0 : double.Parse(var_sd_moon, cul))).ToString(var_sd, cul)) + "'\r\n";
                var_message += "Distance: ";
                var_dist = "N0".ToLower(cul);
                var_message += ((!var_dist.StartsWith("d")) ? (((var_r_moon == "") ? 0 : double.Parse(var_r_moon, cul))).ToString(var_dist, cul) : ((int) ((var_r_moon == "") ? 0 : double.Parse(var_r_moon, cul))).ToString(var_dist, cul)) + " km\r\n";
                var_message += "Max elevation: ";
                // Works out the maximum elevation from var_gb and var_m_dez, both scaled by
                // var_rad. A var_gb of exactly 0 takes the else branch. For example, if
                // var_gb×var_rad = 50 and var_m_dez×var_rad = 20, the result is 90 − 50 + 20 = 60.
                if (((var_gb == "") ? 0 : double.Parse(var_gb, cul)) > 0) {
                    var_Hi = ((90 - ((((var_gb == "") ? 0 : double.Parse(var_gb, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul)))) + ((((var_m_dez == "") ? 0 : double.Parse(var_m_dez, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul)))))).ToString(cul);
                } else {
                    var_Hi = ((90 + ((((var_gb == "") ? 0 : double.Parse(var_gb, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul)))) - ((((var_m_dez == "") ? 0 : double.Parse(var_m_dez, cul))) * (((var_rad == "") ? 0 : double.Parse(var_rad, cul)))))).ToString(cul);
                }
                // A result above 90 is reflected back into range. For example, var_gb×var_rad = 10
                // and var_m_dez×var_rad = 23 gives 103, which becomes 180 − 103 = 77.
                if (((var_Hi == "") ? 0 : double.Parse(var_Hi, cul)) > 90) {
                    var_Hi = ((180 - (((var_Hi == "") ? 0 : double.Parse(var_Hi, cul))))).ToString(cul);
                }
                var_gk = "N1".ToLower(cul);
                var_message += ((!var_gk.StartsWith("d")) ? (((var_Hi == "") ? 0 : double.Parse(var_Hi, cul))).ToString(var_gk, cul) : ((int) ((var_Hi == "") ? 0 : double.Parse(var_Hi, cul))).ToString(var_gk, cul)) + System.Convert.ToString(Convert.ToChar(176), cul) + "\r\n";
                // Rise, transit and set are hour values turned into text by _hours2hhmm. The last
                // line has no trailing line break.
                var_message += "Rise: " + _hours2hhmm(var_m_rise) + "\r\n";
                var_message += "Transit: " + _hours2hhmm(var_m_tran) + "\r\n";
                var_message += "Set: " + _hours2hhmm(var_m_set);
                System.Windows.Forms.MessageBox.Show(var_message, " Moon", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                this._timer5.Enabled = true;
                return "";
            } catch(Exception e) {
                this.ShowError(e,"_buttcompmoon_click");
                return "";
            }
        }
        /// <summary>
        /// Expects var_x to start with six digits in the order DDMMYY. It rebuilds them as
        /// "20YY/MM/DD", parses that, and returns it in the display format chosen by the _chkampm
        /// box.
        /// </summary>
        private string _gps2date(string var_x) {
            string var_d = "";
            try {
                // Lowercasing and then swapping m for M gives "yyyy/MM/dd", so the month is parsed
                // as month and not as minutes.
                this.dateFormat = "yyyy/mm/dd".ToLower(cul).Replace("m", "M");
                // The year is taken from characters 4–5 and given the prefix "20", so only years
                // 2000–2099 can come out.
                var_d = "20" + this.Other.SubString(var_x, 4,2) + "/";
                var_d += this.Other.SubString(var_x, 2,2) + "/";
                var_d += this.Other.SubString(var_x, 0,2);
                // The parsed value is kept as a string and read back below as a tick count for a
                // DateTime.
                var_x = this.Other.DateTimeParse(var_d, this.dateFormat).ToString(cul);
                // When _chkampm is unchecked the day comes first; when it is checked the month
                // comes first. dateFormat is left set to this display format, and callers parse
                // the returned text with that same field.
                if (this._chkampm.Checked.ToString(cul).ToLower(cul) == "false") {
                    this.dateFormat = "dd/mm/yyyy".ToLower(cul).Replace("m", "M");
                } else {
                    this.dateFormat = "mm/dd/yyyy".ToLower(cul).Replace("m", "M");
                }
                return new System.DateTime((long) ((var_x == "") ? 0 : double.Parse(var_x, cul))).ToString(this.dateFormat, cul);
            } catch(Exception e) {
                this.ShowError(e,"_gps2date");
                return "";
            }
        }
        /// <summary>
        /// Fills _lstdirs with the names of entries found under b4pdir\documents. The search is
        /// handed the name of _aldirs, and the list is read back from _aldirs afterwards.
        /// </summary>
        private string _loadkmlfiles() {
            string var_xx = "";
            try {
                this._lstdirs.Items.Clear();
                this._aldirs.Clear();
                this.Other.DirSearch("_aldirs", this.b4pdir + "\\documents", "*").ToString(cul);
                // Sorting happens before the list box is filled, so the list box order matches
                // _aldirs and a list box index can be used as an _aldirs index.
                this._aldirs.Sort(this.Other.GetComparar(1));
                var_xx = "0";
                // The counter is kept twice: as the double var_i and as the string var_xx, which
                // is used for indexing. With an empty _aldirs, var_to is −1 and the loop does not
                // run.
                double var_to = this._aldirs.Count - 1;
                double var_i = ((var_xx == "") ? 0 : double.Parse(var_xx, cul));
                while (var_i <= var_to) {
                    this._lstdirs.Items.Add(System.IO.Path.GetFileName(this._aldirs[(int) (((var_xx == "") ? 0 : double.Parse(var_xx, cul)))].ToString()));
                    var_xx = ((var_i = (var_i + 1))).ToString(cul);
                }
                // The first entry is selected only when at least one entry exists. Setting index 0
                // on an empty list box would throw.
                if (this._aldirs.Count > 0) {
                    this._lstdirs.SelectedIndex = 0;
                }
                return "";
            } catch(Exception e) {
                this.ShowError(e,"_loadkmlfiles");
                return "";
            }
        }
        /// <summary>
        /// Returns a value derived from the moon phase as text. var_expr is 180 minus the phase.
        /// For a phase of 90, the linear part is −12.73 + 0.026×90 = −10.39, before the last term
        /// is added.
        /// </summary>
        private string _magnitudemoon() {
            string var_expr = "";
            try {
                var_expr = ((180 - ((var_ph_moon == "") ? 0 : double.Parse(var_ph_moon, cul)))).ToString(cul);
                // The last term multiplies var_expr by a DDouble built from 4 and scales the
                // result by 4e-09.
                return ((-12.73 + 0.026 * (((var_expr == "") ? 0 : double.Parse(var_expr, cul))) + 4e-09 * ((((var_expr == "") ? 0 : double.Parse(var_expr, cul))) * new DDouble(4)))).ToString(cul);
            } catch(Exception e) {
                this.ShowError(e,"_magnitudemoon");
                return "";
            }
        }
        /// <summary>
        /// Clears the description text box.
        /// </summary>
        private string _buttdescclear_click() {
            try {
                this._txtdescription.Text = "";
                return "";
            } catch(Exception e) {
                this.ShowError(e,"_buttdescclear_click");
                return "";
            }
        }
        /// <summary>
        /// Lists serial ports in _lbcom. The first item is the "Name" value under the "Ident" key.
        /// Next come the COM entries found under the active drivers key, then a blank line, a
        /// heading, and the COM ports found under the Bluetooth connections key. Each group is
        /// sorted before it is added.
        /// </summary>
        private string _mnuscancom_click() {
            string var_name = "";
            string var_erasekeyname = "";
            string var_displayname = "";
            string var_gpskeyname = "";
            string var_pnpid = "";
            string var_bdkeyname = "";
            string var_comnum = "";
            string var_ii = "";
            string var_jj = "";
            int var_restartPoint = 0;
            bool var_resumed = false;
            double var_i;
            double var_to;
            double var_j;
            double var_toj;
            try {
                // err_mnuscancom_click holds the restart point stored by the catch block. When it
                // is 1, the field is reset and the whole scan is skipped, so a re-entered call
                // only clears _al1 and returns.
                if (this.err_mnuscancom_click > 0){
                    if (this.err_mnuscancom_click == 1){
                        this.err_mnuscancom_click = 0;
                        var_resumed = true;
                    }
                }
                if (!var_resumed) {
                    // _al1 is used as a sort buffer for each group, so it is cleared before each
                    // group is collected.
                    this._lbcom.Height = 257;
                    this._al1.Clear();
                    this._lbcom.Items.Clear();
                    this._frmscancomports.show();
                    // Sets the registry root that all the relative key paths below are read from.
                    // _registerpath and _mnuregister_click set a different root.
                    this._reg.RootKey(2147483650u);
                    this._lbcom.Items.Add(this.Other.GetStringFromObject(this._reg.GetValue("Ident","Name")));
                    this.var_subkeys = this._reg.GetSubKeyNames("Drivers\\Active");
                    var_ii = "0";
                    var_to = ((System.Array) this.var_subkeys).GetLength(0) - 1;
                    var_i = ((var_ii == "") ? 0 : double.Parse(var_ii, cul));
                    while (var_i <= var_to) {
                        this.var_values = this._reg.GetValueNames("Drivers\\Active\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))]);
                        var_jj = "0";
                        var_toj = ((System.Array) this.var_values).GetLength(0) - 1;
                        var_j = ((var_jj == "") ? 0 : double.Parse(var_jj, cul));
                        // Searches the subkey's value names for "Name". The break below stops the
                        // search at the first match, whether or not that value starts with COM.
                        while (var_j <= var_toj) {
                            var_name = ((string[]) this.var_values)[(int) ((var_jj == "")? 0 : double.Parse(var_jj, cul))];
                            if (CompareEqual(var_name ?? "","Name")) {
                                var_displayname = this.Other.GetStringFromObject(this._reg.GetValue("Drivers\\Active\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))],"Name"));
                                // Only drivers whose Name begins with "COM" are listed. Other
                                // drivers are passed over.
                                if (this.Other.SubString(var_displayname, 0,3) == "COM") {
                                    var_gpskeyname = this.Other.GetStringFromObject(this._reg.GetValue("Drivers\\Active\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))],"Key"));
                                    var_erasekeyname = this.Other.GetStringFromObject(this._reg.GetValue("Drivers\\Active\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))],"FriendlyName"));
                                    var_pnpid = this.Other.GetStringFromObject(this._reg.GetValue("Drivers\\Active\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))],"PnpId"));
                                    if (((( (var_pnpid.ToUpper(cul).IndexOf("GPS", 0))) ).ToString(cul)) != (-1d).ToString(cul)) {
                                        var_bdkeyname = var_displayname;
                                    }
                                    // Chooses the text shown after the port name. The FriendlyName
                                    // is used first, and the Key when FriendlyName is empty. When
                                    // PnpId is not empty, that text is cleared, so the entry
                                    // becomes Name + " " + PnpId.
                                    if (CompareEqual(var_erasekeyname,"")) {
                                        var_erasekeyname = var_gpskeyname;
                                    }
                                    if (var_pnpid.Length > 0) {
                                        var_erasekeyname="";
                                    }
                                    this._al1.Add(var_displayname + " " + var_erasekeyname + var_pnpid);
                                }
                                break;
                            }
                            var_jj = ((var_j = (var_j + 1))).ToString(cul);
                        }
                        var_ii = ((var_i = (var_i + 1))).ToString(cul);
                    }
                    // Sorts the collected entries with the comparer from GetComparar(1) before
                    // they are copied into the list box one by one.
                    this._al1.Sort(this.Other.GetComparar(1));
                    var_ii = "0";
                    var_to = this._al1.Count - 1;
                    var_i = ((var_ii == "") ? 0 : double.Parse(var_ii, cul));
                    while (var_i <= var_to) {
                        this._lbcom.Items.Add(this._al1[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))].ToString());
                        var_ii = ((var_i = (var_i + 1))).ToString(cul);
                    }
                    // From here on, an exception is not only reported. The catch block stores
                    // restart point 1 and calls this method again, which then skips straight to
                    // clearing _al1.
                    var_restartPoint = 1;
                    this._lbcom.Items.Add("");
                    this._lbcom.Items.Add("Bluetooth Serial Connections:");
                    this._al1.Clear();
                    this.var_subkeys = this._reg.GetSubKeyNames("Software\\Widcomm\\Connections");
                    // When no Bluetooth connection subkeys exist, only the blank line and the
                    // heading are added.
                    if (((System.Array) this.var_subkeys).GetLength(0) >= 1) {
                        var_ii = "0";
                        var_to = ((System.Array) this.var_subkeys).GetLength(0) - 1;
                        var_i = ((var_ii == "") ? 0 : double.Parse(var_ii, cul));
                        while (var_i <= var_to) {
                            this.var_values = this._reg.GetValueNames("Software\\Widcomm\\Connections\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))]);
                            var_jj = "0";
                            var_toj = ((System.Array) this.var_values).GetLength(0) - 1;
                            var_j = ((var_jj == "") ? 0 : double.Parse(var_jj, cul));
                            while (var_j <= var_toj) {
                                var_name = ((string[]) this.var_values)[(int) ((var_jj == "")? 0 : double.Parse(var_jj, cul))];
                                // A connection is listed only if it has a ComPortNumber value. It
                                // is shown as "COM<number>: <BDName>".
                                if (CompareEqual(var_name ?? "","ComPortNumber")) {
                                    var_displayname = this.Other.GetStringFromObject(this._reg.GetValue("Software\\Widcomm\\Connections\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))],"BDName"));
                                    var_comnum = this.Other.GetStringFromObject(this._reg.GetValue("Software\\Widcomm\\Connections\\" + ((string[]) this.var_subkeys)[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))],"ComPortNumber"));
                                    this._al1.Add("COM" + var_comnum + ": " + var_displayname);
                                    break;
                                }
                                var_jj = ((var_j = (var_j + 1))).ToString(cul);
                            }
                            var_ii = ((var_i = (var_i + 1))).ToString(cul);
                        }
                        this._al1.Sort(this.Other.GetComparar(1));
                        var_ii = "0";
                        var_to = this._al1.Count - 1;
                        var_i = ((var_ii == "") ? 0 : double.Parse(var_ii, cul));
                        while (var_i <= var_to) {
                            this._lbcom.Items.Add(this._al1[(int) ((var_ii == "")? 0 : double.Parse(var_ii, cul))].ToString());
                            var_ii = ((var_i = (var_i + 1))).ToString(cul);
                        }
                    }
                }
                this._al1.Clear();
                return "";
            } catch(Exception e) {
                // Failures before the Bluetooth part have restart point 0 and are only reported.
                // Later failures save the error and the local values, then make one more call,
                // which takes the resumed path.
                if (var_restartPoint > 0){
                    this.lastError = e;
                    this.err_mnuscancom_click = var_restartPoint;
                    this.localVars = new string[]{var_name,var_erasekeyname,var_displayname,var_gpskeyname,var_pnpid,var_bdkeyname,var_comnum,var_ii,var_jj};
                    return this._mnuscancom_click();
                }
                this.ShowError(e,"_mnuscancom_click");
                return "";
            }
        }
        /// <summary>
        /// Handles a new selection in the combo box. Index "0" is ignored. Any other choice
        /// replaces the description with the selected value plus a line break. Depending on _chkset
        /// and _chkfiles, it also copies the value into the title and file name boxes.
        /// </summary>
        private string _cmbgoocom_selectionchanged(string var_index,string var_value) {
            try {
                if (!CompareEqual(var_index,"0")) {
                    this._txtdescription.Text = var_value + "\r\n";
                    if (this._chkset.Checked.ToString(cul).ToLower(cul) == "true") {
                        this._txttitle.Text = var_value;
                    }
                    if (this._chkfiles.Checked.ToString(cul).ToLower(cul) == "true") {
                        this._txtgooname.Text = var_value;
                    }
                }
                return "";
            } catch(Exception e) {
                this.ShowError(e,"_cmbgoocom_selectionchanged");
                return "";
            }
        }
        /// <summary>
        /// Creates var_regkey under the chosen root and writes "Path" to point at chikyu.exe inside
        /// b4pdir.
        /// </summary>
        private string _registerpath() {
            try {
                this._reg.RootKey(2147483649u);
                this._reg.CreateSubKey("",this.var_regkey);
                this._reg.SetStringValue(this.var_regkey,"Path",this.b4pdir + "\\chikyu.exe");
                return "";
            } catch(Exception e) {
                this.ShowError(e,"_registerpath");
                return "";
            }
        }
        /// <summary>
        /// Asks for a key and compares it exactly with var_honyaku. _timerreg is stopped while the
        /// prompt is open.
        /// </summary>
        private string _mnuregister_click() {
            string var_result = "";
            try {
                this._timerreg.Enabled = System.Boolean.Parse("false".ToLower(cul));
                var_result = this._input.Show("Please enter your registration key\r\nand press the [OK] button.","Registration","",-1,-1);
                string var_syntax1  = ((var_result));
                // On a match, "Owner" is written under var_regkey, a confirmation is shown, the
                // menu item is disabled, and the method returns with _timerreg still off.
                if (var_syntax1 == this.var_honyaku)  {
                    this._reg.RootKey(2147483649u);
                    this._reg.SetStringValue(this.var_regkey,"Owner",this.var_honyaku);
                    ((int) System.Windows.Forms.MessageBox.Show("The software is now registered. Thank you!"," Confirmation", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1)).ToString(cul);
                    this._mnuregister.Enabled = System.Boolean.Parse("false".ToLower(cul));
                    return "";
                } else if (var_syntax1 != "") {
                    ((int) System.Windows.Forms.MessageBox.Show("Wrong registration key!"," Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1)).ToString(cul);
                }
                // This line is reached after a wrong key, which shows an error, or after an empty
                // answer, which shows nothing. In both cases _timerreg is restarted.
                this._timerreg.Enabled = System.Boolean.Parse("true".ToLower(cul));
                return "";
            } catch(Exception e) {
                this.ShowError(e,"_mnuregister_click");
                return "";
            }
        }
        /// <summary>
        /// Expects var_x to start with six digits HHMMSS. For example, "123456" becomes "12:34:56"
        /// after the two inserts, is parsed, and is returned in 24-hour or AM/PM form depending on
        /// _chkampm.
        /// </summary>
        private string _gps2time(string var_x) {
            string var_t = "";
            try {
                // The Replace calls change nothing in "HH:mm:ss", so hours are parsed as 24-hour
                // values.
                this.timeFormat = ("HH:mm:ss".Replace("M", "m")).Replace("S", "s").Replace("T", "t");
                var_t = this.Other.SubString(var_x, 0,6);
                // The second insert is at index 5 because the first colon has already moved the
                // remaining digits one place to the right.
                var_t = var_t.Insert(2, ":");
                var_t = var_t.Insert(5, ":");
                var_x = this.Other.DateTimeParse(var_t, this.timeFormat).ToString(cul);
                if (this._chkampm.Checked.ToString(cul).ToLower(cul) == "false") {
                    this.timeFormat = ("HH:mm:ss".Replace("M", "m")).Replace("S", "s").Replace("T", "t");
                } else {
                    this.timeFormat = ("hh:mm:ss tt".Replace("M", "m")).Replace("S", "s").Replace("T", "t");
                }
                return new System.DateTime((long) ((var_x == "") ? 0 : double.Parse(var_x, cul))).ToString(this.timeFormat, cul);
            } catch(Exception e) {
                this.ShowError(e,"_gps2time");
                return "";
            }
        }
        /// <summary>
        /// Converts the GPS UTC date and time to local time, asks for confirmation, and sets the
        /// device clock with SysTime. On a re-entered call after a failure during setting,
        /// err_mnusetsystemdatetime_click is 1, so it only shows an error box and returns.
        /// </summary>
        private string _mnusetsystemdatetime_click() {
            string var_time = "";
            string var_date = "";
            int var_restartPoint = 0;
            try {
                if (this.err_mnusetsystemdatetime_click > 0){
                    if (this.err_mnusetsystemdatetime_click == 1){
                        this.err_mnusetsystemdatetime_click = 0;
                        System.Windows.Forms.MessageBox.Show("Error setting Date and Time."," GPS Date and Time", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        return "";
                    }
                }
                // Nothing happens while _signallost("1") reports "true".
                if (this._signallost("1").ToLower(cul) == "true") {
                    return "";
                }
                // The _gps2date argument is evaluated before this.dateFormat is read. So the field
                // already holds the display format that the returned text was written in, and the
                // two match.
                var_date = this.Other.DateTimeParse(this._gps2date(this._gps.UTCDate), this.dateFormat).ToString(cul);
                // A DateTime tick is 100 ns, so 8.64e+11 ticks make one day. The modulo keeps only
                // the time-of-day part of the parsed value, which is then added to the date's
                // ticks.
                var_time = (this.Other.DateTimeParse(this._gps2time(this._gps.UTCTime), this.timeFormat) % 8.64e+11).ToString(cul);
                // Adds var_zt + var_sv hours, at 3.6e+10 ticks per hour. For example, a sum of 9
                // adds 3.24e+11 ticks to the UTC date and time.
                var_time = ((((var_date == "") ? 0 : double.Parse(var_date, cul))) + (((var_time == "") ? 0 : double.Parse(var_time, cul))) + ((((var_zt == "") ? 0 : double.Parse(var_zt, cul))) + (((var_sv == "") ? 0 : double.Parse(var_sv, cul)))) * 3.6e+10).ToString(cul);
                // The box uses Yes/No buttons. A result of "7" is DialogResult.No, and the clock
                // is left unchanged.
                if (((int) System.Windows.Forms.MessageBox.Show("GPS date and time converted to local is \r\n" + new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).ToString(this.dateFormat, cul) + " " + new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).ToString(this.timeFormat, cul) + "\r\nSet the device?"," Confirmation", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1)).ToString(cul) == "7") {
                    return "";
                }
                // From here on, a failure leads to a second call that shows the "Error setting
                // Date and Time." box instead of the general error report.
                var_restartPoint = 1;
                // A new SysTime object replaces the old one and is registered under "_systime" in
                // htControls and in htShemotAzamim. Removing it first stops Add from throwing on a
                // duplicate key.
                this.htControls.Remove("_systime");
                this._systime = new SysTime.SysTime();
                this.htControls.Add("_systime",this._systime);
                if (!this.CEnhancedObject.htShemotAzamim.Contains(this._systime)) this.CEnhancedObject.htShemotAzamim.Add(this._systime, "_systime");
                // Month, day and year, then hour, minute and second, are each read from a new
                // DateTime built from the same tick count, so all six values come from the same
                // instant.
                this._systime.SetDate(new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).Month, new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).Day, new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).Year);
                this._systime.SetTime(new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).Hour, new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).Minute, new System.DateTime((long) ((var_time == "") ? 0 : double.Parse(var_time, cul))).Second);
                System.Windows.Forms.MessageBox.Show("GPS Date and Time set."," GPS Date and Time", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return "";
            } catch(Exception e) {
                if (var_restartPoint > 0){
                    this.lastError = e;
                    this.err_mnusetsystemdatetime_click = var_restartPoint;
                    this.localVars = new string[]{var_time,var_date};
                    return this._mnusetsystemdatetime_click();
                }
                this.ShowError(e,"_mnusetsystemdatetime_click");
                return "";
            }
        }
        /// <summary>
        /// Wraps var_x into the range from 0 up to var_pi2 by taking away whole multiples. With
        /// var_pi2 = 6.28, an input of 7 gives 7 − 1×6.28 = 0.72, and −1 gives −1 − (−1)×6.28 =
        /// 5.28, because Math.Floor rounds negative quotients down.
        /// </summary>
        private string _pai(string var_x) {
            try {
                return ((((var_x == "") ? 0 : double.Parse(var_x, cul))) - Math.Floor((((var_x == "") ? 0 : double.Parse(var_x, cul))) / (((var_pi2 == "") ? 0 : double.Parse(var_pi2, cul)))) * (((var_pi2 == "") ? 0 : double.Parse(var_pi2, cul)))).ToString(cul);
            } catch(Exception e) {
                this.ShowError(e,"_pai");
                return "";
            }
        }
    }
}
