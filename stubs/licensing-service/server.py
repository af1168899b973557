#!/usr/bin/env python3
"""Stand-in for the vendor's licensing service (not the real service), which can't be had here.

It always refuses, whatever it is sent: LoadLicense answers no licence (nil), CreateActivationKey
answers no key (nil), DeleteActivation answers a SOAP fault, and every download (GET) is refused
with HTTP 403. It speaks SOAP 1.1 over HTTPS, as the toolkit's WCF client (BasicHttpBinding with
transport security) expects.

    server.py PORT CERTFILE KEYFILE
"""
import http.server
import ssl
import sys

NAMESPACE = "http://schemas.renrivan.eu/Licensing/SharePoint/"
ENVELOPE = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body>{}</s:Body>'
            '</s:Envelope>')
NIL_RESULT = ('<{0}Response xmlns="' + NAMESPACE + '"><{0}Result i:nil="true" '
              'xmlns:i="http://www.w3.org/2001/XMLSchema-instance"/></{0}Response>')
FAULT = ('<s:Fault><faultcode>s:Client</faultcode><faultstring xml:lang="en-US">'
         'Activation not found.</faultstring></s:Fault>')


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length", 0)))
        operation = self.headers.get("SOAPAction", "").strip('"').rsplit("/", 1)[-1]
        if operation in ("LoadLicense", "CreateActivationKey"):
            self.answer(200, ENVELOPE.format(NIL_RESULT.format(operation)))
        else:
            self.answer(500, ENVELOPE.format(FAULT))

    def do_GET(self):
        self.answer(403, "", "text/plain")

    def answer(self, status, body, content_type="text/xml; charset=utf-8"):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    port, certfile, keyfile = int(sys.argv[1]), sys.argv[2], sys.argv[3]
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(certfile, keyfile)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
