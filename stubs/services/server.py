#!/usr/bin/env python3
"""Stand-in for the supplier's web services (SOAP over HTTPS) and its definitions file.

Serves on https://localhost:PORT (option --port or OBTEMEX_SERVICES_PORT, default 8443):
  GET  /definitions.xml                 the properties file ObteMex reads, URLs built from this server's address
  GET  /help, /forgotpassword, ...      plain pages the definitions file links to
  POST (by SOAPAction)                  CheckLastUpdate, RefreshPartsManagement,
                                        GetStockAndPriceForItems, GetStockAndPrice
Answers come from catalogue.json (accounts, catalogue, date of the last update). Unknown
credentials get a SOAP fault "Anonymous access denied". The certificate for DNS:localhost is made
with openssl where missing (one per user, in ~/.local/share/obtemex-services) and handed to Mono
with `cert-sync --user`.
"""
import argparse
import json
import os
import ssl
import subprocess
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
EPLAN_NS = "Renriza.NL.WebServices"
TU_NS = "Renriza.NL.WebServices.GetStockAndPrice"
PAGES = {"help": "ObteMex help", "forgotpassword": "Forgotten password",
         "benefits": "Benefits of a customer account", "becomingacustomer": "Becoming a customer"}


def local(tag):
    return tag.rsplit("}", 1)[-1]


def child_text(element, *names):
    """Text of the first descendant whose local name is one of names, or None."""
    for node in element.iter():
        if local(node.tag) in names:
            return node.text or ""
    return None


def envelope(body):
    return ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/" '
            'xmlns:i="http://www.w3.org/2001/XMLSchema-instance"><s:Body>%s</s:Body></s:Envelope>' % body)


class Fault(Exception):
    pass


class Services:
    def __init__(self, data):
        self.data = data
        self.catalogue = data["catalogue"]

    def check_credentials(self, header, names):
        if header is None:
            raise Fault("Anonymous access denied: no credentials")
        customer, user, password = (child_text(header, *n) for n in names)
        for account in self.data["accounts"]:
            if (account["customerNumber"], account["user"], account["password"]) == (customer, user, password):
                return
        raise Fault("Anonymous access denied: unknown account or wrong password")

    def eplan_credentials(self, header):
        self.check_credentials(header, (("CustomerNumber", "customerNumberField"),
                                        ("UserId", "userIdField"), ("Password", "passwordField")))

    def tu_credentials(self, header):
        self.check_credentials(header, (("LoginID",), ("Account",), ("Password",)))

    def item_by_trade_id(self, trade_id):
        for item in self.catalogue.values():
            if item["tradeItemId"] == trade_id:
                return item
        return None

    def check_last_update(self, header, body):
        self.eplan_credentials(header)
        return ('<LastUpdateResponse xmlns="%s"><LastUpdate>%s</LastUpdate></LastUpdateResponse>'
                % (EPLAN_NS, self.data["lastUpdate"]))

    def refresh_parts_management(self, header, body):
        self.eplan_credentials(header)
        items = []
        for node in body.iter():
            if local(node.tag) != "EplanPart":
                continue
            part = node.text or ""
            item = self.catalogue.get(part)
            if item is None:
                continue
            fields = (("EplanPartNumber", part), ("TradeItemID", item["tradeItemId"]),
                      ("TradeItemDescription", item["description"]), ("GTIN", item["gtin"]),
                      ("StockType", item["stockType"]), ("ReplacingItemNumber", item["replacingItemNumber"]))
            items.append("<TuItems>%s</TuItems>" % "".join("<%s>%s</%s>" % (k, escape(v), k) for k, v in fields))
        return '<EplanPartsManagementResponse xmlns="%s">%s</EplanPartsManagementResponse>' % (EPLAN_NS, "".join(items))

    @staticmethod
    def stock_and_price(item, trade_id):
        quantity = item["quantityAvailable"] if item else None
        return ('<b:TradeItemID>%s</b:TradeItemID><b:Available>%s</b:Available>%s<b:Price>%s</b:Price>'
                '<b:ResponseStatus>%s</b:ResponseStatus>' % (
                    trade_id, "true" if quantity else "false",
                    "<b:QuantityAvailable>%s</b:QuantityAvailable>" % quantity if quantity is not None
                    else '<b:QuantityAvailable i:nil="true"/>',
                    item["netPrice"] if item else "0", "Ok" if item else "ItemNotFound"))

    def get_stock_and_price_for_items(self, header, body):
        self.tu_credentials(header)
        lines = []
        for node in body.iter():
            if local(node.tag) != "StockAndPriceForItemsRequestLine":
                continue
            line_id, trade_id = child_text(node, "LineId"), child_text(node, "TradeItemID")
            lines.append('<a:StockAndPriceForItemsResponseLine><a:LineId>%s</a:LineId><a:StockAndPriceResponseLine>%s'
                         '</a:StockAndPriceResponseLine></a:StockAndPriceForItemsResponseLine>'
                         % (line_id, self.stock_and_price(self.item_by_trade_id(trade_id), trade_id)))
        return ('<StockAndPriceForItemsResponse xmlns="%s"><ResponseLines xmlns="%s" '
                'xmlns:a="http://schemas.datacontract.org/2004/07/%s" xmlns:b="%s">%s</ResponseLines>'
                '</StockAndPriceForItemsResponse>' % (TU_NS, EPLAN_NS, TU_NS, TU_NS, "".join(lines)))

    def get_stock_and_price(self, header, body):
        self.tu_credentials(header)
        trade_id = child_text(body, "TradeItemID")
        return ('<StockAndPriceResponse xmlns="%s"><Line xmlns="%s" xmlns:b="%s">%s</Line></StockAndPriceResponse>'
                % (TU_NS, EPLAN_NS, TU_NS, self.stock_and_price(self.item_by_trade_id(trade_id), trade_id)))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, content_type, text):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        name = self.path.strip("/").split("?")[0]
        if name == "definitions.xml":
            self.reply(200, "text/xml; charset=utf-8", self.server.definitions())
        elif name in PAGES:
            self.reply(200, "text/html; charset=utf-8", "<html><body><h1>%s</h1></body></html>" % PAGES[name])
        else:
            self.reply(404, "text/plain", "not found")

    def do_POST(self):
        body_bytes = self.rfile.read(int(self.headers.get("Content-Length", "0")))
        action = self.headers.get("SOAPAction", "").strip('"').rsplit("/", 1)[-1]
        operations = {"CheckLastUpdate": "check_last_update",
                      "RefreshPartsManagement": "refresh_parts_management",
                      "GetStockAndPriceForItems": "get_stock_and_price_for_items",
                      "GetStockAndPrice": "get_stock_and_price"}
        if action not in operations:
            self.reply(404, "text/plain", "unknown SOAPAction " + action)
            return
        try:
            root = ET.fromstring(body_bytes)
            header = next((e for e in root if local(e.tag) == "Header"), None)
            body = next(e for e in root if local(e.tag) == "Body")
            result = getattr(self.server.services, operations[action])(header, body)
            self.reply(200, "text/xml; charset=utf-8", envelope(result))
        except Fault as fault:
            self.reply(500, "text/xml; charset=utf-8", envelope(
                '<s:Fault><faultcode>s:Client</faultcode><faultstring xml:lang="en-US">%s</faultstring></s:Fault>'
                % escape(str(fault))))

    def log_message(self, fmt, *args):
        sys.stderr.write("services: " + fmt % args + "\n")


class Server(ThreadingHTTPServer):
    def __init__(self, port, services):
        super().__init__(("localhost", port), Handler)
        self.services = services
        self.base = "https://localhost:%d" % self.server_address[1]

    def definitions(self):
        entries = {
            "webservice.checklastupdate.url": self.base + "/EplanWebService.svc",
            "webservice.refreshpartsmanagement.url": self.base + "/EplanWebService.svc",
            "webservice.getstockprice.url": self.base + "/GetStockAndPriceService.svc",
            "plugin.requestchunksize": "2",
        }
        entries.update({"plugin.%s.url" % page: "%s/%s" % (self.base, page) for page in PAGES})
        return ('<?xml version="1.0" encoding="utf-8"?>\n<properties><comment>ObteMex definitions</comment>%s'
                '</properties>' % "".join('<entry key="%s">%s</entry>' % (k, escape(v)) for k, v in entries.items()))


def certificate():
    """The certificate for DNS:localhost, one per user so that every checkout's server shares it,
    made where missing and put into Mono's trust store."""
    folder = os.path.join(os.environ.get("XDG_DATA_HOME") or os.path.expanduser("~/.local/share"), "obtemex-services")
    cert, key = os.path.join(folder, "cert.pem"), os.path.join(folder, "key.pem")
    if not os.path.exists(cert):
        os.makedirs(folder, exist_ok=True)
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-subj", "/CN=localhost",
                        "-addext", "subjectAltName=DNS:localhost", "-keyout", key, "-out", cert, "-days", "3650"],
                       check=True, capture_output=True)
    # cert-sync names a trusted certificate by its subject hash and, where one of that name is
    # there already, drops it after adding the new one; so that file is removed first.
    subject_hash = subprocess.run(["openssl", "x509", "-hash", "-noout", "-in", cert],
                                  check=True, capture_output=True, text=True).stdout.strip()
    trusted = os.path.expanduser("~/.config/.mono/new-certs/Trust/%s.0" % subject_hash)
    if os.path.exists(trusted):
        os.remove(trusted)
    subprocess.run(["cert-sync", "--quiet", "--user", cert], check=True, capture_output=True)
    return cert, key


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=int(os.environ.get("OBTEMEX_SERVICES_PORT", "8443")))
    parser.add_argument("--data", default=os.path.join(HERE, "catalogue.json"))
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as f:
        services = Services(json.load(f))
    cert, key = certificate()
    server = Server(args.port, services)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(cert, key)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print("services: listening on " + server.base, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
