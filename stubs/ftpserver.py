# Stand-in for the update server: a launcher of Debian's pyftpdlib, not the real server.
# Serves FOLDER read-only on 127.0.0.1:PORT to the user that ApplicationUpdater.Updater() sets.
# Usage: /usr/bin/python3 stubs/ftpserver.py FOLDER PORT
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class Handler(FTPHandler):
    # FtpWebRequest asks for SIZE before it switches to binary; answer it in either mode.
    def ftp_SIZE(self, path):
        current = self._current_type
        self._current_type = 'i'
        try:
            FTPHandler.ftp_SIZE(self, path)
        finally:
            self._current_type = current


authorizer = DummyAuthorizer()
authorizer.add_user("updateuser", "PASSWORD_PLACEHOLDER", sys.argv[1], perm="elr")
Handler.authorizer = authorizer
FTPServer(("127.0.0.1", int(sys.argv[2])), Handler).serve_forever()
