// Replacement for the DecodeGPS add-on library of the BASIC compiler: GPS decodes NMEA 0183
// sentences ($GPRMC, $GPGGA) from raw serial text; Converter gives UTM coordinates and datum
// shifts by handing on to ProjNET.
using System;
using System.Globalization;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace DecodeGPS
{
    public class GPS
    {
        string pending = "";

        public event EventHandler GPSDecoded;
        public string Status { get; private set; } = "";
        public string UTCTime { get; private set; } = "";
        public string UTCDate { get; private set; } = "";
        public string Latitude { get; private set; } = "";
        public string Longitude { get; private set; } = "";
        public string LatitudeHemisphere { get; private set; } = "";
        public string LongitudeHemisphere { get; private set; } = "";
        public double DecimalLatitude { get; private set; }
        public double DecimalLongitude { get; private set; }
        public string SpeedOverGround { get; private set; } = "";
        public string CourseOverGround { get; private set; } = "";
        public string NumberOfSatellites { get; private set; } = "";
        public string Altitude { get; private set; } = "";

        // Decodes each complete sentence in the text; an unfinished tail waits for the next call.
        public void GPSStream(string text)
        {
            string data = pending + text;
            bool decoded = false;
            int start = 0, end;
            while ((end = data.IndexOfAny(new[] { '\r', '\n' }, start)) >= 0)
            {
                string line = data.Substring(start, end - start);
                int dollar = line.LastIndexOf('$');
                if (dollar >= 0 && Decode(line.Substring(dollar))) decoded = true;
                start = end + 1;
            }
            pending = data.Substring(start);
            if (decoded && GPSDecoded != null) GPSDecoded(this, EventArgs.Empty);
        }

        bool Decode(string sentence)
        {
            int star = sentence.IndexOf('*');
            if (star < 0 || sentence.Length < star + 3) return false;
            int sum = 0, given;
            for (int i = 1; i < star; i++) sum ^= sentence[i];
            if (!int.TryParse(sentence.Substring(star + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out given) || given != sum)
                return false;
            string[] f = sentence.Substring(1, star - 1).Split(',');
            if (f[0] == "GPRMC" && f.Length >= 10)
            {
                UTCTime = f[1]; Status = f[2];
                SetPosition(f[3], f[4], f[5], f[6]);
                SpeedOverGround = f[7]; CourseOverGround = f[8]; UTCDate = f[9];
                return true;
            }
            if (f[0] == "GPGGA" && f.Length >= 10)
            {
                UTCTime = f[1];
                SetPosition(f[2], f[3], f[4], f[5]);
                NumberOfSatellites = f[7]; Altitude = f[9];
                return true;
            }
            return false;
        }

        void SetPosition(string lat, string latHem, string lon, string lonHem)
        {
            Latitude = lat; LatitudeHemisphere = latHem;
            Longitude = lon; LongitudeHemisphere = lonHem;
            DecimalLatitude = Degrees(lat, latHem == "S");
            DecimalLongitude = Degrees(lon, lonHem == "W");
        }

        // ddmm.mmmm (or dddmm.mmmm) to degrees.
        static double Degrees(string value, bool negative)
        {
            if (value == "") return 0;
            double v = double.Parse(value, CultureInfo.InvariantCulture);
            double deg = Math.Floor(v / 100);
            deg += (v - deg * 100) / 60;
            return negative ? -deg : deg;
        }
    }

    public class Converter
    {
        const string Bands = "CDEFGHJKLMNPQRSTUVWX";

        // {zone number, easting, zone letter as char code, northing}.
        public double[] WGS84LatLonToUTM(double lat, double lon)
        {
            int zone = (int)Math.Floor((lon + 180) / 6) + 1;
            int band = Math.Max(0, Math.Min(Bands.Length - 1, (int)Math.Floor((lat + 80) / 8)));
            var utm = ProjectedCoordinateSystem.WGS84_UTM(zone, lat >= 0);
            double[] en = new CoordinateTransformationFactory()
                .CreateFromCoordinateSystems(GeographicCoordinateSystem.WGS84, utm)
                .MathTransform.Transform(new[] { lon, lat });
            return new double[] { zone, en[0], Bands[band], en[1] };
        }

        // Moves a point from one datum to another: A semi-major axis (m), F flattening,
        // dx/dy/dz the geocentric shift (m) from the "from" datum to the "to" datum.
        public double[] ChangeDatum(double lat, double lon, double fromA, double fromF, double toA, double toF, double dx, double dy, double dz)
        {
            var from = Geographic(fromA, fromF, new Wgs84ConversionInfo(dx, dy, dz, 0, 0, 0, 0));
            var to = Geographic(toA, toF, new Wgs84ConversionInfo());
            double[] p = new CoordinateTransformationFactory()
                .CreateFromCoordinateSystems(from, to)
                .MathTransform.Transform(new[] { lon, lat });
            return new double[] { p[1], p[0] };
        }

        static GeographicCoordinateSystem Geographic(double a, double f, Wgs84ConversionInfo toWgs84)
        {
            var factory = new CoordinateSystemFactory();
            var ellipsoid = factory.CreateFlattenedSphere("Ellipsoid", a, 1 / f, LinearUnit.Metre);
            var datum = factory.CreateHorizontalDatum("Datum", DatumType.HD_Geocentric, ellipsoid, toWgs84);
            return factory.CreateGeographicCoordinateSystem("Geographic", AngularUnit.Degrees, datum, PrimeMeridian.Greenwich,
                new AxisInfo("Lon", AxisOrientationEnum.East), new AxisInfo("Lat", AxisOrientationEnum.North));
        }
    }
}
