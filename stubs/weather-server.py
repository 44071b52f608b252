#!/usr/bin/env python3
# Stand-in for the weather web site (mobile.wunderground.com) that the program reads.
#
# An HTTP server on 127.0.0.1 (port from the first argument, default 8085). The program
# reaches it as an HTTP proxy (http_proxy=http://127.0.0.1:8085), so requests come with an
# absolute URI (GET http://mobile.wunderground.com/US/CA/San_Francisco.html); plain paths are
# answered too. GET /US/<ST>/<City>.html and /global/stations/<number>.html give a page of
# current observations for the locations in weather-data.csv (beside this file), with the
# table rows in the shape the program's parser (_setdata) reads; anything else is 404.
# Standard library only; logs to stderr; stops cleanly on SIGTERM or Ctrl-C.
import os, signal, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import unquote, urlsplit

LABELS = ["Temperature", "Humidity", "Dew Point", "Wind", "Pressure", "Conditions",
          "Visibility", "UV", "Clouds", "Sunrise", "Sunset", "Moon Rise", "Moon Set"]


def load(path):
    data = {}
    with open(path, encoding="utf-8") as f:
        for line in f:
            line = line.rstrip("\r\n")
            if not line or line.startswith("#"):
                continue
            fields = line.split("|")
            if len(fields) != 2 + len(LABELS):
                sys.stderr.write("weather-server: skipped bad line: %s\n" % line)
                continue
            data[fields[0]] = fields[1:]
    return data


def page(key, fields):
    # Cells are on lines of their own: the parser drops the first character after the
    # Clouds label cell, which is then the newline.
    rows = []
    for label, value in zip(LABELS, fields[1:]):
        rows.append("<tr>\n<td>%s</td>\n<td><b>%s</b></td>\n</tr>" % (label, value))
    return ("<html>\n<head><title>Weather: %s</title></head>\n<body>\n<table>\n"
            "<tr>\n<td>Updated: <b>%s</b></td>\n</tr>\n%s\n</table>\n</body>\n</html>\n"
            % (key, fields[0], "\n".join(rows)))


class Handler(BaseHTTPRequestHandler):
    data = {}

    def do_GET(self):
        path = unquote(urlsplit(self.path).path)
        key = None
        if path.startswith("/US/") and path.endswith(".html"):
            key = path[len("/US/"):-len(".html")]
        elif path.startswith("/global/stations/") and path.endswith(".html"):
            key = path[len("/global/stations/"):-len(".html")]
        if key in self.data:
            self.send(200, page(key, self.data[key]))
        else:
            self.send(404, "<html><body>Not Found</body></html>\n")

    def send(self, code, text):
        body = text.encode("ascii", "xmlcharrefreplace")
        self.send_response(code)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(body)
        self.close_connection = True


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8085
    Handler.data = load(os.path.join(os.path.dirname(os.path.abspath(__file__)),
                                     "weather-data.csv"))

    def stop(signum, frame):
        raise KeyboardInterrupt

    signal.signal(signal.SIGTERM, stop)
    server = HTTPServer(("127.0.0.1", port), Handler)
    sys.stderr.write("weather-server: %d locations on 127.0.0.1:%d\n" % (len(Handler.data), port))
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()
        sys.stderr.write("weather-server: stopped\n")


if __name__ == "__main__":
    main()
