#!/usr/bin/env bash
# Stand-in "IIS machine" (IIS, ASP.NET, ASP.NET MVC and SQL Server can't be installed here).
#   stubs/iis-machine.sh install   fills Mono's registry with the keys the Library.Management
#                                  handlers read: IIS 7.5 with its ASP.NET feature, the ASP.NET
#                                  MVC 4 runtime, ASP.NET 4.0 and SQL Server 2008 R2
#   stubs/iis-machine.sh remove    takes those keys away again, so every check answers "no"
# The registry is Mono's machine store ($MONO_REGISTRY_PATH, else /etc/mono/registry). The
# machine's folders are under $IIS_STANDIN_ROOT (else /var/lib/iis-standin), beside the IIS
# stand-in's applicationHost.xml; its aspnet_regiis.exe only records each call in
# aspnet_regiis.log there.
set -e
registry=${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine
root=${IIS_STANDIN_ROOT:-/var/lib/iis-standin}
framework="$root/Microsoft.NET/Framework/v4.0.30319"

key() { # key PATH NAME VALUE: one string value under a key (Mono keeps key names lower-case)
    local dir="$registry/$(echo "$1" | tr 'A-Z\\' 'a-z/')"
    mkdir -p "$dir"
    printf '<values>\n<value name="%s"\ntype="string">%s</value>\n</values>\n' "$2" "$3" > "$dir/values.xml"
}

case "$1" in
install)
    mkdir -p "$framework" "$root/ASP.NET MVC 4"
    printf '#!/bin/sh\necho "$(date -u +%%FT%%TZ) aspnet_regiis $*" >> "%s/aspnet_regiis.log"\n' "$root" > "$framework/aspnet_regiis.exe"
    chmod +x "$framework/aspnet_regiis.exe"
    key 'SOFTWARE\Microsoft\InetStp' VersionString 'Version 7.5'
    key 'SOFTWARE\Microsoft\InetStp\Components' ASPNET 1
    key 'SOFTWARE\Microsoft\ASP.NET MVC 4\Runtime' InstallPath "$root/ASP.NET MVC 4/"
    key 'SOFTWARE\Microsoft\ASP.NET\4.0.30319.0' Path "$framework"
    key 'SOFTWARE\Microsoft\Microsoft SQL Server' InstalledInstances MSSQLSERVER
    key 'SOFTWARE\Microsoft\MSSQLServer\MSSQLServer\CurrentVersion' CurrentVersion 10.50.1600.1
    echo "IIS machine stand-in installed (registry $registry, folders $root)"
    ;;
remove)
    rm -rf "$registry/software/microsoft/inetstp" "$registry/software/microsoft/asp.net mvc 4" \
        "$registry/software/microsoft/asp.net" "$registry/software/microsoft/microsoft sql server" \
        "$registry/software/microsoft/mssqlserver" "$framework"
    echo "IIS machine stand-in removed"
    ;;
*)
    echo "usage: $0 install|remove" >&2
    exit 2
    ;;
esac
