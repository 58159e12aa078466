#!/usr/bin/env bash
# Installs what a new machine lacks to build, test and run the project (Debian packages; the NuGet
# packages come with the build's restore). Safe to run again.
set -e
need=()
for package in mono-complete mono-fastcgi-server4 nginx-light; do
    dpkg -s "$package" >/dev/null 2>&1 || need+=("$package")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
