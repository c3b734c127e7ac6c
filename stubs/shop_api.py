#!/usr/bin/env python3
"""Stand-in for the serverless shop API that ShopToolsServerless calls (App.config's ApiUrl).

It loads each branch's profile and receipts, with their scanned-out state, from a data file
(shop_api.json beside it by default) and keeps the state in memory while it runs. Every answer is
HTTP 200 with statusCode and statusDesc at the top of the body, as the UNSOP screen reads them.

    python3 stubs/shop_api.py [--port 5080] [--data stubs/shop_api.json]
"""
import argparse
import json
import os
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

lock = threading.Lock()
data = {}


def status(code, desc, **rest):
    return dict(statusCode=code, statusDesc=desc, **rest)


def find_receipt(branch_id, receipt_no):
    """Returns (receipt, None) for a scanned-out receipt of the branch, else (None, error body)."""
    receipt = data["branches"].get(branch_id, {}).get("receipts", {}).get(receipt_no or "")
    if receipt is None:
        return None, status("404", "Receipt not found for this branch")
    if not receipt["scannedOut"]:
        return None, status("409", "Receipt is not scanned out")
    return receipt, None


class Handler(BaseHTTPRequestHandler):
    def answer(self, body):
        payload = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)

    def do_GET(self):
        url = urlparse(self.path)
        parts = url.path.strip("/").split("/")
        with lock:
            if parts[:2] == ["Tool", "GetConsignmentForUnSOP"] and len(parts) == 3:
                receipt_no = parse_qs(url.query).get("receiptNo", [""])[0]
                _, error = find_receipt(parts[2], receipt_no)
                return self.answer(error or status("200", "Success"))
            if parts[:2] == ["MasterData", "GetMasterData"] and len(parts) == 3:
                app_id, app_key = self.headers.get("appId"), self.headers.get("appKey")
                if app_id is None or data["apps"].get(app_id) != app_key:
                    return self.answer(status("401", "Invalid appId or appKey"))
                branch = data["branches"].get(parts[2])
                if branch is None:
                    return self.answer(status("404", "Branch not found"))
                return self.answer(status("200", "Success", profile=branch["profile"]))
        self.answer(status("404", "No such API"))

    def do_PUT(self):
        if urlparse(self.path).path.strip("/") != "Tool/CancelSOPToCutOff":
            return self.answer(status("404", "No such API"))
        try:
            body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        except ValueError:
            return self.answer(status("400", "Body is not JSON"))
        with lock:
            receipt, error = find_receipt(body.get("branchId"), body.get("receiptNo"))
            if error:
                return self.answer(error)
            receipt["scannedOut"] = bool(body.get("isCutOff"))
        self.answer(status("200", "Success"))


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=5080)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "shop_api.json"))
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as file:
        data.update(json.load(file))
    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
