#!/usr/bin/env bash
# Installs what a new machine lacks to build, test and run the project: Debian packages, and the
# web app's browser libraries from the npm registry, copied where its views load them (the NuGet
# packages come with the build's restore). Safe to run again.
set -e
need=()
for package in mono-complete mono-fastcgi-server4 nginx-light ca-certificates-mono openssl python3-aiosmtpd; do
    dpkg -s "$package" >/dev/null 2>&1 || need+=("$package")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

# the SMTP sink's certificate for "localhost", trusted by the machine (and so by Mono) from here on
sink=/var/lib/expenselogger-smtp-sink
if [ ! -f "$sink/sink.crt" ]; then
    mkdir -p "$sink"
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
        -keyout "$sink/sink.key" -out "$sink/sink.crt" 2>/dev/null
    cp "$sink/sink.crt" /usr/local/share/ca-certificates/expenselogger-smtp-sink.crt
    update-ca-certificates >/dev/null 2>&1
fi

web=$(cd "$(dirname "$0")" && pwd)/007_TORRADOR
if [ ! -f "$web/Scripts/JQuery/jquery.flot.time.js" ]; then
    npm install --prefix "$web/.npm" --no-audit --no-fund --silent jquery@1.12.4 datatables@1.10.18 jquery.flot@0.8.3 >/dev/null
    mkdir -p "$web/Scripts/JQuery"
    cp "$web/.npm/node_modules/jquery/dist/jquery.min.js" "$web/.npm/node_modules/datatables/media/js/jquery.dataTables.min.js" \
        "$web/.npm/node_modules/jquery.flot/jquery.flot.js" "$web/.npm/node_modules/jquery.flot/jquery.flot.time.js" "$web/Scripts/JQuery/"
    cp "$web/.npm/node_modules/datatables/media/css/jquery.dataTables.min.css" "$web/Content/"
    cp -r "$web/.npm/node_modules/datatables/media/images" "$web/"
fi
