#!/usr/bin/python3
# Stand-in for the mail server that Vitals sends through (smtp.gmail.com:587), which can't be reached here.
# Listens on localhost:587 with STARTTLS (certificate made by scripts/setup.sh), accepts any login, and prints each message.
import email
import email.policy
import ssl
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class PrintMessages:
    async def handle_DATA(self, server, session, envelope):
        message = email.message_from_bytes(envelope.content, policy=email.policy.default)
        body = message.get_body(("html", "plain"))
        print("Mail from %s to %s" % (envelope.mail_from, ", ".join(envelope.rcpt_tos)))
        print("Subject: %s" % message["Subject"])
        print(body.get_content() if body else message.get_payload())
        print("End of mail", flush=True)
        return "250 Message accepted"


def accept_any_login(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT@SECLEVEL=0")
context.load_cert_chain("/usr/local/share/ca-certificates/alrenix-mail.crt", "/etc/alrenix/mail.key")

controller = Controller(PrintMessages(), hostname="localhost", port=587, tls_context=context,
                        authenticator=accept_any_login, auth_require_tls=True)
controller.start()
print("Mail stand-in listening on localhost:587", flush=True)
threading.Event().wait()
