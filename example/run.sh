#!/usr/bin/env bash
# Builds and runs the libraries' example beside a local SMTP sink on 127.0.0.1:2525, which prints
# the mails it receives.
set -e
cd "$(dirname "$0")/.."
./install.sh
dotnet build example/TORRADOR.Example.csproj -nologo -v q -clp:ErrorsOnly
# a sink already on 2525 (the web app's, from ./web.sh start) takes the mails instead
if ! (echo >/dev/tcp/127.0.0.1/2525) 2>/dev/null; then
    /usr/bin/python3 stubs/smtp-sink.py &
    sink=$!
    trap 'kill $sink' EXIT
    sleep 1
fi
cd example && MONO_IOMAP=all mono bin/Debug/TORRADOR.Example.exe
sleep 1
