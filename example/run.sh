#!/usr/bin/env bash
# Builds and runs the libraries' example beside a local SMTP sink on 127.0.0.1:2525, which prints
# the mails it receives.
set -e
cd "$(dirname "$0")/.."
./install.sh
dotnet build example/TORRADOR.Example.csproj -nologo -v q -clp:ErrorsOnly
python3 -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:2525 &
sink=$!
trap 'kill $sink' EXIT
sleep 1
cd example && MONO_IOMAP=all mono bin/Debug/TORRADOR.Example.exe
sleep 1
