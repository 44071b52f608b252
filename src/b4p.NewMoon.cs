/*
 * Computes the Julian day number of a new moon from a year, month, day and lunation offset, turns
 * decimal degrees into a degree-minute-second string, and handles four form events that set
 * control properties and a timer interval. Each intermediate number is kept as a string written
 * and read with cul, and an empty string is read as zero. Every method catches any exception,
 * passes it to ShowError with the method's own name, and returns an empty string. The event
 * handlers share no state with the two calculations.
 */
using System;

namespace Telnorel
{
	public partial class b4p
	{
		/// <summary>
		/// Returns the new-moon day number as a cul-formatted string. It picks a lunation count k
		/// from the date, derives time t from k, builds the angular arguments from k and t, and
		/// sums three parts: a mean value polynomial in k and t, 25 periodic terms in correction,
		/// and 14 extra sine terms in planetarySum. Every step parses the previous step's string
		/// again, so a value that fails to parse lands in the catch block and the method returns
		/// "".
		/// </summary>
		string _neumond(string var_jahr, string var_monat, string var_tag, string var_kw)
		{
			string planetarySum = "";
			string arg13 = "";
			string arg3 = "";
			string arg10 = "";
			string arg4 = "";
			string arg9 = "";
			string decimalYear = "";
			string nodeLongitude = "";
			string arg8 = "";
			string arg5 = "";
			string arg11 = "";
			string lunationSum = "";
			string arg1 = "";
			string correction = "";
			string arg12 = "";
			string lunation = "";
			string sunAnomaly = "";
			string eccentricity = "";
			string latitudeArgument = "";
			string moonAnomaly = "";
			string arg6 = "";
			string arg2 = "";
			string eccentricitySquared = "";
			string arg14 = "";
			string arg7 = "";
			string centuries = "";
			try
			{
				// Builds a fractional year in which a month counts 1/13 and a day 1/403. For
				// example, 2024, 6, 15 gives 2024 + 0.4615 + 0.0372 = 2024.4987.
				decimalYear = (((var_jahr == "") ? 0 : double.Parse(var_jahr, cul)) + ((var_monat == "") ? 0 : double.Parse(var_monat, cul)) / 13D + ((var_tag == "") ? 0 : double.Parse(var_tag, cul)) / 403D).ToString(cul);
				// Scales the years since 2000 by 12.3685 lunations per year. For 2024.4987 this is
				// 24.4987 × 12.3685 ≈ 303.01.
				lunation = ((((decimalYear == "") ? 0 : double.Parse(decimalYear, cul)) - 2000D) * 12.3685D).ToString(cul);
				// Rounds to the nearest whole lunation. Only a fraction strictly above 0.5 rounds
				// up, so exactly .5 rounds down. Math.Floor also handles dates before 2000: -3.3
				// has fraction 0.7 and becomes -3.
				if (((lunation == "") ? 0 : double.Parse(lunation, cul)) - Math.Floor((double) ((lunation == "") ? 0 : double.Parse(lunation, cul))) > 0.5D)
				{
					lunation = (Math.Floor((double) ((lunation == "") ? 0 : double.Parse(lunation, cul))) + 1D).ToString(cul);
				}
				else
				{
					lunation = Math.Floor((double) ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				}
				// Shifts the rounded count by var_kw, and the next line subtracts 1. The net shift
				// is var_kw - 1, so in the example var_kw "0" turns 303 into 302.
				lunationSum = (((lunation == "") ? 0 : double.Parse(lunation, cul)) + ((var_kw == "") ? 0 : double.Parse(var_kw, cul))).ToString(cul);
				lunation = (((lunationSum == "") ? 0 : double.Parse(lunationSum, cul)) - 1D).ToString(cul);
				// The lunation count expressed in units of 1236.85 lunations. For k = 302 this is
				// about 0.2442. Every later polynomial term reads this value.
				centuries = (((lunation == "") ? 0 : double.Parse(lunation, cul)) / 1236.85D).ToString(cul);
				double sunBase = 2.5534D + 29.10535669D * ((lunation == "") ? 0 : double.Parse(lunation, cul));
				double sunPart = sunBase - 2.18e-05D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(2D));
				// The three anomaly-type arguments and the node value are divided by var_rad when
				// they are stored. Math.Sin in the correction block therefore uses them directly,
				// while arg1–arg14 are divided by var_rad only when their sine is taken.
				sunAnomaly = ((sunPart - 1.1e-07D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(3D))) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				double moonBase = 201.5643D + 385.816935D * ((lunation == "") ? 0 : double.Parse(lunation, cul));
				double moonPart = moonBase + 0.0107582D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(2D)) + 1.239e-05D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(3D));
				moonAnomaly = ((moonPart - 5.8e-08D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(4D))) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				double latitudeBase = 160.7108D + 390.670502D * ((lunation == "") ? 0 : double.Parse(lunation, cul));
				double latitudePart = latitudeBase - 0.0016341D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(2D));
				latitudeArgument = ((latitudePart - 2.27e-06D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(3D))) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				double nodePart = 124.7746D - 1.5637558D * ((lunation == "") ? 0 : double.Parse(lunation, cul)) + ((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(2D) * 0.0020691D;
				nodeLongitude = ((nodePart + 2.15e-06D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(3D))) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul))).ToString(cul);
				// A factor that falls slowly from 1 as t grows. It and its square weight the
				// correction terms that contain sunAnomaly.
				double eccentricityPart = 1D - 0.002516D * ((centuries == "") ? 0 : double.Parse(centuries, cul));
				eccentricity = (eccentricityPart - 7.4e-06D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(2D))).ToString(cul);
				eccentricitySquared = (((eccentricity == "") ? 0 : double.Parse(eccentricity, cul)) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul))).ToString(cul);
				// arg1–arg14 first hold angles that grow linearly with the lunation count. Only
				// arg1 also gets a t term.
				double arg1Base = 299.77D + 0.107408D * ((lunation == "") ? 0 : double.Parse(lunation, cul));
				arg1 = (arg1Base - 0.009173D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(2D))).ToString(cul);
				arg2 = (251.88D + 0.016321D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg3 = (251.83D + 26.651886D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg4 = (349.42D + 36.412478D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg5 = (84.66D + 18.206239D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg6 = (141.74D + 53.303771D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg7 = (207.14D + 2.453732D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg8 = (154.84D + 7.30686D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg9 = (34.52D + 27.261239D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg10 = (207.19D + 0.121824D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg11 = (291.34D + 1.844379D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg12 = (161.72D + 24.198154D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg13 = (239.56D + 25.513D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				arg14 = (331.55D + 3.592518D * ((lunation == "") ? 0 : double.Parse(lunation, cul))).ToString(cul);
				// Each argN is overwritten with its amplitude times the sine of its own angle.
				// This order matters: each argN must already hold its angle, in the same units as
				// before the division by var_rad, when its line runs.
				arg1 = (0.000325D * Math.Sin(((arg1 == "") ? 0 : double.Parse(arg1, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg2 = (0.000165D * Math.Sin(((arg2 == "") ? 0 : double.Parse(arg2, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg3 = (0.000164D * Math.Sin(((arg3 == "") ? 0 : double.Parse(arg3, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg4 = (0.000126D * Math.Sin(((arg4 == "") ? 0 : double.Parse(arg4, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg5 = (0.00011D * Math.Sin(((arg5 == "") ? 0 : double.Parse(arg5, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg6 = (6.2e-05D * Math.Sin(((arg6 == "") ? 0 : double.Parse(arg6, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg7 = (6e-05D * Math.Sin(((arg7 == "") ? 0 : double.Parse(arg7, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg8 = (5.6e-05D * Math.Sin(((arg8 == "") ? 0 : double.Parse(arg8, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg9 = (4.7e-05D * Math.Sin(((arg9 == "") ? 0 : double.Parse(arg9, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg10 = (4.2e-05D * Math.Sin(((arg10 == "") ? 0 : double.Parse(arg10, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg11 = (4e-05D * Math.Sin(((arg11 == "") ? 0 : double.Parse(arg11, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg12 = (3.7e-05D * Math.Sin(((arg12 == "") ? 0 : double.Parse(arg12, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg13 = (3.5e-05D * Math.Sin(((arg13 == "") ? 0 : double.Parse(arg13, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				arg14 = (2.3e-05D * Math.Sin(((arg14 == "") ? 0 : double.Parse(arg14, cul)) / ((var_rad == "") ? 0 : double.Parse(var_rad, cul)))).ToString(cul);
				// Adds the 14 weighted sines. The largest amplitude is 0.000325, so the sum stays
				// within about ±0.0016 days.
				planetarySum = (((arg1 == "") ? 0 : double.Parse(arg1, cul)) + ((arg2 == "") ? 0 : double.Parse(arg2, cul)) + ((arg3 == "") ? 0 : double.Parse(arg3, cul))
					+ ((arg4 == "") ? 0 : double.Parse(arg4, cul)) + ((arg5 == "") ? 0 : double.Parse(arg5, cul))
					+ ((arg6 == "") ? 0 : double.Parse(arg6, cul)) + ((arg7 == "") ? 0 : double.Parse(arg7, cul))
					+ ((arg8 == "") ? 0 : double.Parse(arg8, cul)) + ((arg9 == "") ? 0 : double.Parse(arg9, cul))
					+ ((arg10 == "") ? 0 : double.Parse(arg10, cul)) + ((arg11 == "") ? 0 : double.Parse(arg11, cul))
					+ ((arg12 == "") ? 0 : double.Parse(arg12, cul))
					+ ((arg13 == "") ? 0 : double.Parse(arg13, cul)) + ((arg14 == "") ? 0 : double.Parse(arg14, cul))).ToString(cul);
				// correction starts from the negative -0.4072 sin(moonAnomaly) term. Each
				// following line re-parses the running total and adds one more term, so the lines
				// can be reordered only at the cost of tiny rounding differences from the string
				// round trip.
				correction = (0D - 0.4072D * Math.Sin((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul))).ToString(cul);
				// Terms whose argument contains sunAnomaly once are multiplied by eccentricity,
				// for example this one and the terms for moonAnomaly ± sunAnomaly.
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.17241D * Math.Sin((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.01608D * Math.Sin(2D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.01039D * Math.Sin(2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.00739D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) - ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul))) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 0.00514D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) + ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul))) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul)))).ToString(cul);
				// Terms with twice sunAnomaly are multiplied by eccentricitySquared instead of
				// eccentricity.
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.00208D * Math.Sin(2D * ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul))) * ((eccentricitySquared == "") ? 0 : double.Parse(eccentricitySquared, cul))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 0.00111D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) - 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul))))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 0.00057D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) + 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul))))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.00056D * Math.Sin(2D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) + ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul))) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 0.00042D * Math.Sin(3D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul))))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.00042D * Math.Sin(((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) + 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul))) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 0.00038D * Math.Sin(((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) - 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul))) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 0.00024D * Math.Sin(2D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) - ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul))) * ((eccentricity == "") ? 0 : double.Parse(eccentricity, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 0.00017D * Math.Sin((nodeLongitude == "") ? 0 : double.Parse(nodeLongitude, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 7e-05D * Math.Sin(2D * ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) + ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul))))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 4e-05D * Math.Sin(2D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) - 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 4e-05D * Math.Sin(3D * ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 3e-05D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) + ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) - 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 3e-05D * Math.Sin(2D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) + 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 3e-05D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) + ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) + 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul))))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 3e-05D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) - ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) + 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul)))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 2e-05D * Math.Sin(((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) - ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul)) - 2D * ((latitudeArgument == "") ? 0 : double.Parse(latitudeArgument, cul))))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + (0D - 2e-05D * Math.Sin(3D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)) + ((sunAnomaly == "") ? 0 : double.Parse(sunAnomaly, cul))))).ToString(cul);
				correction = (((correction == "") ? 0 : double.Parse(correction, cul)) + 2e-05D * Math.Sin(4D * ((moonAnomaly == "") ? 0 : double.Parse(moonAnomaly, cul)))).ToString(cul);
				// Mean day number: a base value plus 29.530588853 days per lunation, then small t
				// polynomial terms on the next two lines.
				double julianBase = 2451550.09765D + 29.530588853D * ((lunation == "") ? 0 : double.Parse(lunation, cul));
				double julianPart = julianBase + 0.0001337D * ((centuries == "") ? 0 : double.Parse(centuries, cul)) * ((centuries == "") ? 0 : double.Parse(centuries, cul));
				double julianMean = julianPart - 1.5e-07D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(3D)) + 7.3e-10D * (((centuries == "") ? 0 : double.Parse(centuries, cul)) * new DDouble(4D));
				// Sum of the mean value, the corrections and the planetary sum, minus 1/1440. It
				// is formatted with cul, so callers must parse it with cul as well.
				return (julianMean + ((correction == "") ? 0 : double.Parse(correction, cul)) + ((planetarySum == "") ? 0 : double.Parse(planetarySum, cul)) - 0.0006944444444444445D).ToString(cul);
			}
			catch (Exception e)
			{
				// Reports the failure under this method's name. The caller gets "" instead of a
				// number and must treat that as "no result".
				this.ShowError(e, "_neumond");
				return "";
			}
		}
		
		/// <summary>
		/// Toggles a text box between two layouts that share the same bottom edge at 245 (100 + 145
		/// and 20 + 225).
		/// </summary>
		string _buttweatext_click()
		{
			try
			{
				// Compares Top through its cul string form. Any Top other than exactly 100, not
				// just 20, switches the box to the Top 100 layout.
				if (this._txtweadata.Top.ToString(cul) == "100")
				{
					this._txtweadata.Top = 20;
					this._txtweadata.Height = 225;
				}
				else
				{
					this._txtweadata.Top = 100;
					this._txtweadata.Height = 145;
				}
				return "";
			}
			catch (Exception e)
			{
				this.ShowError(e, "_buttweatext_click");
				return "";
			}
		}
		
		string _cmbweather_selectionchanged(string var_index, string var_value)
		{
			try
			{
				// Fills the location text box from the _tblwea cell in row var_index. The column
				// is the one whose name is the MappingName of the second column style in the first
				// table style. The index is parsed as a double and cast to int, so "2.9" reads row
				// 2 and "" reads row 0. An index beyond the table makes GetCell throw, which the
				// catch reports.
				this._txtwealocation.Text = (string) _tblwea.GetCell(_tblwea.TableStyles[0].GridColumnStyles[1].MappingName, (int) ((var_index == "") ? 0 : double.Parse(var_index, cul)), true);
				return "";
			}
			catch (Exception e)
			{
				this.ShowError(e, "_cmbweather_selectionchanged");
				return "";
			}
		}
		
		/// <summary>
		/// Shows the two input boxes and their labels and enables _buttweadone. Nothing here hides
		/// them again.
		/// </summary>
		string _buttweaadd_click()
		{
			try
			{
				this._txtaddloc.Visible = true;
				this._txtaddcode.Visible = true;
				this._labloc.Visible = true;
				this._labcode.Visible = true;
				this._buttweadone.Enabled = true;
				return "";
			}
			catch (Exception e)
			{
				this.ShowError(e, "_buttweaadd_click");
				return "";
			}
		}
		
		/// <summary>
		/// Converts a decimal-degree string into the form [-]DD°MM'SS.hh". For "-7.25": degrees 7,
		/// minutes 0.25 × 60 = 15, seconds 0, hundredths 0, so the result is -07°15'00.00".
		/// </summary>
		string _gps2degrees(string var_x)
		{
			string result = "";
			string degreeFormat = "";
			string seconds = "";
			string minutes = "";
			string degrees = "";
			string hundredths = "";
			string minuteFormat = "";
			string secondFormat = "";
			string hundredthFormat = "";
			try
			{
				// Splits the absolute value so that the fraction parts stay positive. The sign is
				// put before the degrees, after the split, so that -0.5 keeps it too.
				degrees = Math.Floor((double) Math.Abs((var_x == "") ? 0 : double.Parse(var_x, cul))).ToString(cul);
				// minutes, seconds and hundredths keep their fractions here so that each later
				// step can take its fraction off the previous one. The int casts at formatting
				// time truncate, and do not round, each shown field.
				minutes = ((Math.Abs((var_x == "") ? 0 : double.Parse(var_x, cul)) - ((degrees == "") ? 0 : double.Parse(degrees, cul))) * 60D).ToString(cul);
				seconds = ((((minutes == "") ? 0 : double.Parse(minutes, cul)) - Math.Floor((double) ((minutes == "") ? 0 : double.Parse(minutes, cul)))) * 60D).ToString(cul);
				hundredths = ((((seconds == "") ? 0 : double.Parse(seconds, cul)) - Math.Floor((double) ((seconds == "") ? 0 : double.Parse(seconds, cul)))) * 100D).ToString(cul);
				if (((var_x == "") ? 0 : double.Parse(var_x, cul)) < 0D)
				{
					result = "-";
				}
				// The format lowercases to "d2", so the first character is 'd' and the int branch
				// is used. This pads to at least two digits, so 123 degrees prints as 123 and 5 as
				// 05.
				degreeFormat = "D2".ToLower(cul);
				result = result + ((degreeFormat[0] != 'd') ? ((degrees == "") ? 0 : double.Parse(degrees, cul)).ToString(degreeFormat, cul) : ((int) ((degrees == "") ? 0 : double.Parse(degrees, cul))).ToString(degreeFormat, cul)) + '°'.ToString(cul);
				minuteFormat = "D2".ToLower(cul);
				result = result + ((minuteFormat[0] != 'd') ? ((minutes == "") ? 0 : double.Parse(minutes, cul)).ToString(minuteFormat, cul) : ((int) ((minutes == "") ? 0 : double.Parse(minutes, cul))).ToString(minuteFormat, cul)) + "'";
				secondFormat = "D2".ToLower(cul);
				// The seconds are followed by a dot instead of a unit sign, because the hundredths
				// come next as a decimal fraction of a second.
				result = result + ((secondFormat[0] != 'd') ? ((seconds == "") ? 0 : double.Parse(seconds, cul)).ToString(secondFormat, cul) : ((int) ((seconds == "") ? 0 : double.Parse(seconds, cul))).ToString(secondFormat, cul)) + ".";
				hundredthFormat = "D2".ToLower(cul);
				// Floating-point error in the subtraction can make a value just below a whole
				// number truncate one lower, for example 44 seconds and 99 hundredths instead of
				// 45.00.
				return result + ((hundredthFormat[0] != 'd') ? ((hundredths == "") ? 0 : double.Parse(hundredths, cul)).ToString(hundredthFormat, cul) : ((int) ((hundredths == "") ? 0 : double.Parse(hundredths, cul))).ToString(hundredthFormat, cul)) + '"'.ToString(cul);
			}
			catch (Exception e)
			{
				this.ShowError(e, "_gps2degrees");
				return "";
			}
		}
		
		/// <summary>
		/// Sets _timer2's interval to var_value minutes converted to milliseconds: "5" gives 300000
		/// and "0.5" gives 30000. An empty var_value gives 0.
		/// </summary>
		string _cmbwptinterval_selectionchanged(string var_index, string var_value)
		{
			try
			{
				// The cast to int drops any fraction of a millisecond. A value too large or
				// invalid for Interval throws, and the catch block reports it.
				this._timer2.Interval = (int) ((var_value == "" ? 0 : double.Parse(var_value, cul)) * 60000D);
				return "";
			}
			catch (Exception e)
			{
				this.ShowError(e, "_cmbwptinterval_selectionchanged");
				return "";
			}
		}
	}
}
