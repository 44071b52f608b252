/*
 * Sums fixed cosine series in a time count derived from var_jd to fill the fields var_l_moon,
 * var_b_moon, var_r_moon, var_mage, var_ph_moon and var_sd_moon of the partial class b4p. Inputs
 * come from the fields var_jd, var_rad, var_pi2 and var_l_sun, so var_l_sun must already be set
 * when _moonposition runs. Every numeric field is held as text: each read goes through Num with
 * culture cul, and each result is written back with ToString(cul). _moonposition returns an empty
 * string whether it succeeds or fails, so callers see its results only through the fields, and a
 * failure is passed to ShowError.
 */
using System;

namespace Telnorel {
	public partial class b4p {
		/// <summary>
		/// Turns a field's text into a double with culture cul; every field read in this file goes
		/// through here, so it fixes how those strings are parsed.
		/// </summary>
		double Num (string value) {
			// An empty string reads as 0 instead of throwing, so an unset field silently becomes
			// zero; null or badly formatted text still makes double.Parse throw, and inside
			// _moonposition that lands in the catch block.
			return value == "" ? 0d : double.Parse(value, cul);
		}

		/// <summary>
		/// Works in three series blocks (longitude, latitude, parallax), then derives distance,
		/// elongation and size from their results; each block starts its accumulator fresh, so it
		/// never depends on values left over from an earlier call.
		/// </summary>
		private string _moonposition () {
			string parallax = "";
			string centuries = "";
			// All reads and writes sit in one try, so an exception partway through leaves the
			// fields already written by this call updated and the rest holding their previous
			// values.
			try {
				// Days since 2451545, plus a small offset, divided by 36525 give the time in
				// centuries; for example var_jd "2451545" gives 0.00074074/36525, about 2.03e-8.
				centuries = ((Num(var_jd) - 2451545 + 0.00074074)/36525d).ToString(cul);
				// Starts the longitude from a quadratic in centuries, in degrees; at centuries 0
				// it is exactly 218.3166, and each following line adds one periodic term to this
				// running sum.
				var_l_moon = (218.3166+481267.8811*Num(centuries)-0.0015*Num(centuries)*Num(centuries)).ToString(cul);
				// Each term is amplitude times the cosine of (rate × centuries + phase), with the
				// degree argument divided by var_rad for Math.Cos; at centuries 0 this first term
				// is 6.2888 × cos(44.963°), about 4.45. If var_rad reads as 0, the division yields
				// infinity and Math.Cos gives NaN instead of throwing.
				var_l_moon = (Num(var_l_moon)+6.2888*Math.Cos((477198.868*Num(centuries)+44.963)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+1.274*Math.Cos((413335.35*Num(centuries)+10.74)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.6583*Math.Cos((890534.22*Num(centuries)+145.7)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.2136*Math.Cos((954397.74*Num(centuries)+179.93)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.1851*Math.Cos((35999.05*Num(centuries)+87.53)/Num(var_rad))).ToString(cul);
				// Every term has the same shape and only its three constants vary, so a term can
				// be changed on its own line without touching the others; the order of addition
				// only affects rounding.
				var_l_moon = (Num(var_l_moon)+0.1144*Math.Cos((966404*Num(centuries)+276.5)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0588*Math.Cos((63863.5*Num(centuries)+124.2)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0571*Math.Cos((377336.3*Num(centuries)+13.2)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0533*Math.Cos((1367733.1*Num(centuries)+280.7)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0458*Math.Cos((854535.2*Num(centuries)+148.2)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0409*Math.Cos((441199.8*Num(centuries)+47.4)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0347*Math.Cos((445267.1*Num(centuries)+27.9)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0304*Math.Cos((513197.9*Num(centuries)+222.5)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0154*Math.Cos((75870*Num(centuries)+41)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0125*Math.Cos((1443603*Num(centuries)+52)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.011*Math.Cos((489205*Num(centuries)+142)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0107*Math.Cos((1303870*Num(centuries)+246)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.01*Math.Cos((1431597*Num(centuries)+315)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0085*Math.Cos((826671*Num(centuries)+111)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0079*Math.Cos((449334*Num(centuries)+188)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0068*Math.Cos((926533*Num(centuries)+323)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0052*Math.Cos((31932*Num(centuries)+107)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.005*Math.Cos((481266*Num(centuries)+205)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.004*Math.Cos((1331734*Num(centuries)+283)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.004*Math.Cos((1844932*Num(centuries)+56)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.004*Math.Cos((133*Num(centuries)+29)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0038*Math.Cos((1781068*Num(centuries)+21)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0037*Math.Cos((541062*Num(centuries)+259)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0028*Math.Cos((1934*Num(centuries)+145)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0027*Math.Cos((918399*Num(centuries)+182)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0026*Math.Cos((1379739*Num(centuries)+17)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0024*Math.Cos((99863*Num(centuries)+122)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0023*Math.Cos((922466*Num(centuries)+163)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0022*Math.Cos((818536*Num(centuries)+151)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0021*Math.Cos((990397*Num(centuries)+357)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0021*Math.Cos((71998*Num(centuries)+85)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0021*Math.Cos((341337*Num(centuries)+16)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0018*Math.Cos((401329*Num(centuries)+274)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0016*Math.Cos((1856938*Num(centuries)+152)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0012*Math.Cos((1267871*Num(centuries)+249)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0011*Math.Cos((1920802*Num(centuries)+186)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0009*Math.Cos((858602*Num(centuries)+129)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0008*Math.Cos((1403732*Num(centuries)+98)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0007*Math.Cos((790672*Num(centuries)+114)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0007*Math.Cos((405201*Num(centuries)+50)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0007*Math.Cos((485333*Num(centuries)+186)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0007*Math.Cos((27864*Num(centuries)+127)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0006*Math.Cos((111869*Num(centuries)+38)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0006*Math.Cos((2258267*Num(centuries)+156)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0005*Math.Cos((1908795*Num(centuries)+90)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0005*Math.Cos((1745069*Num(centuries)+24)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0005*Math.Cos((509131*Num(centuries)+242)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0004*Math.Cos((39871*Num(centuries)+223)/Num(var_rad))).ToString(cul);
				var_l_moon = (Num(var_l_moon)+0.0004*Math.Cos((12006*Num(centuries)+187)/Num(var_rad))).ToString(cul);
				// Dividing the summed degrees by var_rad turns the longitude into the same unit as
				// var_pi2 and the later Math.Cos call on the elongation.
				var_l_moon = (Num(var_l_moon)/Num(var_rad)).ToString(cul);
				// Adds var_pi2 once when the longitude is negative; values of var_pi2 or more are
				// left as they are.
				if (Num(var_l_moon)<0) {
					var_l_moon = (Num(var_l_moon)+Num(var_pi2)).ToString(cul);
				};
				// The latitude series has no constant base term, so it starts from its largest
				// cosine term rather than from zero, and it is never wrapped afterwards.
				var_b_moon = (5.1281*Math.Cos((483202.019*Num(centuries)+3.273)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.2806*Math.Cos((960400.89*Num(centuries)+138.24)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.2777*Math.Cos((6003.15*Num(centuries)+48.31)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.1733*Math.Cos((407332.2*Num(centuries)+52.43)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0554*Math.Cos((896537.4*Num(centuries)+104)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0463*Math.Cos((69866.7*Num(centuries)+82.5)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0326*Math.Cos((1373736.2*Num(centuries)+239)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0172*Math.Cos((1437599.8*Num(centuries)+273.2)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0093*Math.Cos((884531*Num(centuries)+187)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0088*Math.Cos((471196*Num(centuries)+87)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0082*Math.Cos((371333*Num(centuries)+55)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0043*Math.Cos((547066*Num(centuries)+217)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0042*Math.Cos((1850935*Num(centuries)+14)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0034*Math.Cos((443331*Num(centuries)+230)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0025*Math.Cos((860538*Num(centuries)+106)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0022*Math.Cos((481268*Num(centuries)+308)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0022*Math.Cos((1337737*Num(centuries)+241)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0021*Math.Cos((105866*Num(centuries)+80)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0019*Math.Cos((924402*Num(centuries)+141)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0018*Math.Cos((820668*Num(centuries)+153)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0018*Math.Cos((519201*Num(centuries)+181)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0018*Math.Cos((1449606*Num(centuries)+10)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0015*Math.Cos((42002*Num(centuries)+46)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0015*Math.Cos((928469*Num(centuries)+121)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0015*Math.Cos((996400*Num(centuries)+316)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0014*Math.Cos((29996*Num(centuries)+129)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0013*Math.Cos((447203*Num(centuries)+6)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0013*Math.Cos((37935*Num(centuries)+65)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0011*Math.Cos((1914799*Num(centuries)+48)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.001*Math.Cos((1297866*Num(centuries)+288)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0009*Math.Cos((1787072*Num(centuries)+340)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0008*Math.Cos((972407*Num(centuries)+235)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0007*Math.Cos((1309873*Num(centuries)+205)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0006*Math.Cos((559072*Num(centuries)+134)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0006*Math.Cos((1361730*Num(centuries)+322)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0005*Math.Cos((848532*Num(centuries)+190)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0005*Math.Cos((419339*Num(centuries)+149)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0005*Math.Cos((948395*Num(centuries)+222)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0004*Math.Cos((2328134*Num(centuries)+149)/Num(var_rad))).ToString(cul);
				var_b_moon = (Num(var_b_moon)+0.0004*Math.Cos((1024264*Num(centuries)+352)/Num(var_rad))).ToString(cul);
				// Converts the latitude sum from degrees with var_rad, matching the unit of
				// var_l_moon.
				var_b_moon = (Num(var_b_moon)/Num(var_rad)).ToString(cul);
				// The parallax series starts from a fixed base of 0.950725 degrees; its terms are
				// far smaller, so the base dominates the result.
				parallax = "0.950725";
				// Reuses many rates of the longitude series with different phases and amplitudes;
				// the accumulator is the local string parallax, so it is never stored in a field
				// itself.
				parallax = (Num(parallax)+0.05182*Math.Cos((477198.868*Num(centuries)+134.963)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.00953*Math.Cos((413335.35*Num(centuries)+100.74)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.007842*Math.Cos((890534.22*Num(centuries)+235.7)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.002824*Math.Cos((954397.74*Num(centuries)+269.93)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000858*Math.Cos((1367733.1*Num(centuries)+10.7)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000531*Math.Cos((854535.2*Num(centuries)+238.2)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.0004*Math.Cos((377336.3*Num(centuries)+103.2)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000319*Math.Cos((441199.8*Num(centuries)+137.4)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000271*Math.Cos((445267*Num(centuries)+118)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000263*Math.Cos((513198*Num(centuries)+312)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000197*Math.Cos((489205*Num(centuries)+232)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000173*Math.Cos((1431597*Num(centuries)+45)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000167*Math.Cos((1303870*Num(centuries)+336)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000111*Math.Cos((35999*Num(centuries)+178)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000103*Math.Cos((826671*Num(centuries)+201)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000084*Math.Cos((63864*Num(centuries)+214)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000083*Math.Cos((926533*Num(centuries)+53)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000078*Math.Cos((1844932*Num(centuries)+146)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000078*Math.Cos((1781068*Num(centuries)+111)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000064*Math.Cos((1331734*Num(centuries)+13)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000063*Math.Cos((449334*Num(centuries)+278)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000041*Math.Cos((481266*Num(centuries)+295)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000034*Math.Cos((918399*Num(centuries)+272)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000033*Math.Cos((541062*Num(centuries)+349)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000031*Math.Cos((922466*Num(centuries)+253)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.00003*Math.Cos((75870*Num(centuries)+131)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000029*Math.Cos((990397*Num(centuries)+87)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000026*Math.Cos((818536*Num(centuries)+241)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000023*Math.Cos((553069*Num(centuries)+266)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000019*Math.Cos((1267871*Num(centuries)+339)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000013*Math.Cos((1403732*Num(centuries)+188)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000013*Math.Cos((341337*Num(centuries)+106)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000013*Math.Cos((401329*Num(centuries)+4)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000012*Math.Cos((2258267*Num(centuries)+246)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000011*Math.Cos((1908795*Num(centuries)+180)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.000011*Math.Cos((858602*Num(centuries)+219)/Num(var_rad))).ToString(cul);
				parallax = (Num(parallax)+0.00001*Math.Cos((1745069*Num(centuries)+114)/Num(var_rad))).ToString(cul);
				// Converts the parallax sum to the unit Math.Sin expects, using the same var_rad
				// division as the other two series.
				parallax = (Num(parallax)/Num(var_rad)).ToString(cul);
				// The distance is 6378.137 divided by the sine of the parallax angle, so
				// var_r_moon comes out in the same unit as that constant; for a parallax near 0.95
				// degrees the sine is about 0.0166 and the result is about 60 times 6378.137.
				var_r_moon = (6378.137/Math.Sin(Num(parallax))).ToString(cul);
				// The difference between this longitude and var_l_sun is passed as text to _pai,
				// and its result becomes var_mage; var_l_sun is read here and nowhere else in this
				// file.
				var_mage = _pai((Num(var_l_moon)-Num(var_l_sun)).ToString(cul));
				// Math.Acos(Math.Cos(x)) folds any angle into 0 to π before var_rad converts it,
				// so var_ph_moon lies between 0 and 180 times 1/π of var_rad whichever way the
				// difference points; for example var_mage 4 gives cos 4 ≈ −0.654 and Acos ≈ 2.283,
				// which is 2π − 4.
				var_ph_moon = (Math.Acos(Math.Cos(Num(var_mage)))*Num(var_rad)).ToString(cul);
				// This overwrites var_mage with its value divided by 0.21276871038558, so it must
				// come after the var_ph_moon line, which needs the undivided angle.
				var_mage = (Num(var_mage)/0.21276871038558).ToString(cul);
				// Scales the parallax angle by 0.272493, turns radians into degrees with var_rad,
				// multiplies by 60 and then doubles the result.
				double d = 0.272493*Num(parallax)*60*Num(var_rad)*2;
				var_sd_moon = d.ToString(cul);
				// The empty return carries no data; everything computed here is reported through
				// the fields set above.
				return "";
			} catch (Exception e) {
				// The exception goes to ShowError tagged with this method's name, and the same
				// empty string is returned, so a caller cannot tell failure from success by the
				// return value.
				ShowError(e, "_moonposition");return "";
			}
		}
	}
}
