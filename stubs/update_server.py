#!/usr/bin/env python3
"""Stand-in for the update server that WinUpdate_BRIVOBEX asks (App.config's SCLAPI_BASEURL).

POST api/Info, with the app_id and app_key headers and {"info": {"ip", "branch", "device_name"}},
answers status code "01" and the release for a branch that it serves, "02" for one it doesn't,
and HTTP 401 for other credentials. The release folder holds version.txt and the zips
{ZIP_NAME}.zip and {ZIP_NAME}_Full.zip, served under /release/ to GET and HEAD.

    python3 stubs/update_server.py --release DIR [--port 5090] [--branches B001,B002]
"""
import argparse
import json
import os
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

args = None


class Handler(BaseHTTPRequestHandler):
    def send(self, code, payload, content_type, with_body=True):
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        if with_body:
            self.wfile.write(payload)

    def do_POST(self):
        if self.path.strip("/") != "api/Info":
            return self.send(404, b"Not Found", "text/plain")
        if (self.headers.get("app_id"), self.headers.get("app_key")) != (args.app_id, args.app_key):
            return self.send(401, b"Unauthorized", "text/plain")
        try:
            info = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))["info"]
        except (ValueError, KeyError, TypeError):
            return self.send(400, b"Bad Request", "text/plain")
        if info.get("branch") not in args.branches.split(","):
            body = {"status": {"code": "02", "message": "Branch is not served"}}
        else:
            zip_path = os.path.join(args.release, args.zip_name + ".zip")
            with open(os.path.join(args.release, "version.txt"), encoding="utf-8") as file:
                version = file.read().strip()
            body = {"status": {"code": "01", "message": "Success"},
                    "result": {"app_uri": "http://127.0.0.1:%d/release/%s.zip" % (args.port, args.zip_name),
                               "app_update_uri": time.strftime("%Y-%m-%d %H:%M:%S", time.localtime(os.path.getmtime(zip_path))),
                               "app_version": version}}
        self.send(200, json.dumps(body).encode("utf-8"), "application/json")

    def do_GET(self, with_body=True):
        name = self.path[len("/release/"):] if self.path.startswith("/release/") else ""
        path = os.path.join(args.release, name)
        if name not in (args.zip_name + ".zip", args.zip_name + "_Full.zip") or not os.path.isfile(path):
            return self.send(404, b"Not Found", "text/plain", with_body)
        with open(path, "rb") as file:
            self.send(200, file.read(), "application/zip", with_body)

    def do_HEAD(self):
        self.do_GET(with_body=False)


def main():
    global args
    parser = argparse.ArgumentParser()
    parser.add_argument("--release", required=True)
    parser.add_argument("--port", type=int, default=5090)
    parser.add_argument("--branches", default="B001,B002")
    parser.add_argument("--zip-name", default="ShopToolsServerless")
    parser.add_argument("--app-id", default="BRIVOBEX")
    parser.add_argument("--app-key", default="BRIVOBEX-KEY")
    args = parser.parse_args()
    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
