#!/usr/bin/env bash
# Builds everything, starts the stand-ins the tests talk to (the SQL Server replacement and a
# local SMTP server, both on 127.0.0.1), runs the xunit tests under Mono and Xvfb, and stops them.
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build DashBoard.slnx -nologo -v q || exit 1

work=$(mktemp -d)
export TEST_SQL_SERVER=127.0.0.1,14330 TEST_SQL_USER=sa TEST_SQL_PASSWORD=secret
export TEST_SMTP_PORT=2525 TEST_MAIL_DIR="$work/mail"
/usr/bin/python3 stubs/SqlServer/tds_server.py --port 14330 --db "$work/erp.db" \
  --schema stubs/SqlServer/schema.sql --user sa --password secret &
sql=$!
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$TEST_MAIL_DIR" &
smtp=$!
sleep 2

out=tests/bin/Debug/net48
# The runner is copied beside the tests and runs them in its own process and app domain, with their config
# file, so that the code under test sees a real entry assembly and start-up folder.
cp -f "$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"xunit.runner.console/2.9.3/tools/net48/* "$out/"
cp -f "$out/Tests.dll.config" "$out/xunit.console.exe.config"
(cd "$out" && timeout 1200 xvfb-run -a mono xunit.console.exe Tests.dll -noappdomain -parallel none -xml "$work/results.xml")
rc=$?
kill $sql $smtp 2>/dev/null
if [ -f "$work/results.xml" ]; then
  grep -o '<assembly [^>]*>' "$work/results.xml" | sed -E 's/.*passed="([0-9]+)" failed="([0-9]+)" skipped="([0-9]+)".*/\1 passed, \2 failed, \3 skipped/'
fi
rm -rf "$work"
exit $rc
