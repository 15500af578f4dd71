#!/usr/bin/env python3
"""Stand-in for the launcher's update server, not the real one.

On start it builds, in a work folder, game.zip (the stand-in game of stubs/game,
laid out as the launcher expects a game), app.zip (the launcher's built output
folder, as the launcher update) and version.json, then serves that folder on
127.0.0.1 at the port of key 2002 in the launcher's config.txt, answering
HTTP Range requests with 206, until it is stopped. Each request is printed."""
import argparse, http.server, json, os, re, subprocess, tempfile, time, zipfile

here = os.path.dirname(os.path.abspath(__file__))
parser = argparse.ArgumentParser()
parser.add_argument("--launcher", required=True, help="the launcher's built output folder")
parser.add_argument("--work", help="the folder to build and serve (default: a new temporary one)")
parser.add_argument("--app-version", default="1.0.0")
parser.add_argument("--game-version", default="1.0.1")
parser.add_argument("--delay", type=float, default=0, help="seconds to wait after each KiB sent")
args = parser.parse_args()
work = args.work or tempfile.mkdtemp()
os.makedirs(work, exist_ok=True)

config = open(os.path.join(args.launcher, "config.txt"), encoding="utf-8").read()
port = int(re.search(r"^2002=http://[^:/]+:(\d+)/", config, re.M).group(1))
base = "http://127.0.0.1:%d/" % port

exe = os.path.join(work, "Build.exe")
subprocess.run(["mcs", "-out:" + exe, os.path.join(here, "..", "game", "Build.cs")], check=True)
with zipfile.ZipFile(os.path.join(work, "game.zip"), "w", zipfile.ZIP_DEFLATED) as z:
    z.write(exe, "Build.exe")
    z.writestr("Build_Data/Plugins/testfile.bak", "stand-in plug-in")
    z.writestr("MonoBleedingEdge/placeholder.txt", "stand-in")
    z.writestr("UnityCrashHandler32.exe", "")
    z.writestr("UnityPlayer.dll", "")
with zipfile.ZipFile(os.path.join(work, "app.zip"), "w", zipfile.ZIP_DEFLATED) as z:
    for folder, _, files in os.walk(args.launcher):
        for name in files:
            path = os.path.join(folder, name)
            z.write(path, os.path.relpath(path, args.launcher))
with open(os.path.join(work, "version.json"), "w") as f:
    json.dump({"appVersion": args.app_version, "appUrl": base, "appName": "app.zip", "isIgnoreAppName": False,
               "gameVersion": args.game_version, "gameUrl": base, "gameName": "game.zip", "isIgnoreGameName": False,
               "isResUpdate": True}, f)


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = os.path.join(work, os.path.basename(self.path))
        if not os.path.isfile(path):
            return self.send_error(404)
        data = open(path, "rb").read()
        asked = re.match(r"bytes=(\d+)-", self.headers.get("Range", ""))
        start = int(asked.group(1)) if asked else 0
        print("GET %s range=%s" % (self.path, self.headers.get("Range")), flush=True)
        if start >= len(data) and asked:
            return self.send_error(416)
        self.send_response(206 if asked else 200)
        if asked:
            self.send_header("Content-Range", "bytes %d-%d/%d" % (start, len(data) - 1, len(data)))
        self.send_header("Content-Length", str(len(data) - start))
        self.end_headers()
        for i in range(start, len(data), 1024):
            self.wfile.write(data[i:i + 1024])
            time.sleep(args.delay)

    def log_message(self, format, *a):
        pass


print("serving %s on %s" % (work, base), flush=True)
http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
