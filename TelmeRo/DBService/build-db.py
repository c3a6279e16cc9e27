#!/usr/bin/env python3
# Builds Cennik.zip and DaneApp.zip beside this script from Cennik.sql and DaneApp.sql.
# Each .s3db is written through the SQLite3 Multiple Ciphers engine (NuGet SQLite3MC.PCLRaw.lib,
# the engine the program loads as e_sqlite3), encrypted with its default cipher and the password
# SQLLiteService.cs passes. Prints the MD5 of each .s3db: App.xaml.cs (CheckCennikVersion,
# CheckDaneAppVersion) must hold the same values. Run after `dotnet restore VelvoVo.sln` (Linux x64).
import ctypes, hashlib, os, re, sys, tempfile, zipfile

here = os.path.dirname(os.path.abspath(__file__))
packages = os.environ.get("NUGET_PACKAGES") or os.path.expanduser("~/.nuget/packages")
engine = ctypes.CDLL(os.path.join(packages, "sqlite3mc.pclraw.lib", "2.4.0", "runtimes", "linux-x64", "native", "libsqlite3mc.so"))
engine.sqlite3_errmsg.restype = ctypes.c_char_p

with open(os.path.join(here, "SQLLiteService.cs"), encoding="utf-8") as f:
    password = re.search(r'string password = "([^"]*)";', f.read()).group(1).encode("utf-8")

def check(db, rc):
    if rc != 0:
        sys.exit(engine.sqlite3_errmsg(db).decode("utf-8", "replace"))

for name in ("Cennik", "DaneApp"):
    with open(os.path.join(here, name + ".sql"), encoding="utf-8") as f:
        sql = f.read().encode("utf-8")
    with tempfile.TemporaryDirectory() as tmp:
        s3db = os.path.join(tmp, name + ".s3db")
        db = ctypes.c_void_p()
        check(db, engine.sqlite3_open(s3db.encode("utf-8"), ctypes.byref(db)))
        check(db, engine.sqlite3_key(db, password, len(password)))
        check(db, engine.sqlite3_exec(db, sql, None, None, None))
        check(db, engine.sqlite3_close(db))
        with open(s3db, "rb") as f:
            data = f.read()
    entry = zipfile.ZipInfo(name + ".s3db", date_time=(2020, 1, 1, 0, 0, 0))
    entry.external_attr = 0o644 << 16
    with zipfile.ZipFile(os.path.join(here, name + ".zip"), "w", zipfile.ZIP_DEFLATED) as z:
        z.writestr(entry, data, zipfile.ZIP_DEFLATED)
    print(name + ".s3db", hashlib.md5(data).hexdigest())
