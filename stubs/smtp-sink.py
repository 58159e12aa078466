#!/usr/bin/python3
# Stand-in for a mail server (none can run here): an SMTP sink on 127.0.0.1 that prints each
# mail it receives. Like a real submission server it takes mail only after STARTTLS, with the
# certificate for "localhost" that install.sh makes and adds to the machine's trusted ones, and
# it accepts any login. Runs on Debian's Python with its python3-aiosmtpd.
#   /usr/bin/python3 stubs/smtp-sink.py [--port 2525]
import argparse
import ssl
import logging
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class Printer:
    async def handle_DATA(self, server, session, envelope):
        print("---------- MESSAGE FOLLOWS ----------")
        for line in envelope.content.splitlines():
            print(repr(line))
        print("------------ END MESSAGE ------------", flush=True)
        return "250 OK"


parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=2525)
args = parser.parse_args()
# aiosmtpd logs a warning of its own deprecated members on each login
logging.getLogger("mail.log").setLevel(logging.ERROR)
context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.load_cert_chain("/var/lib/expenselogger-smtp-sink/sink.crt", "/var/lib/expenselogger-smtp-sink/sink.key")
# Mono's TLS client offers only signature algorithms that OpenSSL's default security level refuses.
context.set_ciphers("DEFAULT:@SECLEVEL=0")
Controller(Printer(), hostname="127.0.0.1", port=args.port, tls_context=context, require_starttls=True,
           auth_require_tls=True, authenticator=lambda *login: AuthResult(success=True)).start()
threading.Event().wait()
