#!/usr/bin/env bash
# Starts or stops the web app on http://127.0.0.1:8080/ with what it needs, all on 127.0.0.1:
# the SQL Server stand-in (1433, data in .sqlserver-data/), an SMTP sink for its mails (2525, it
# prints them to .run/smtp.log), fastcgi-mono-server4 (9000) and nginx (8080). State and logs
# are in .run/.
#   ./web.sh start | stop
set -e
cd "$(dirname "$0")"
root=$PWD
run=$root/.run
web=$root/007_TORRADOR

open() { (echo >/dev/tcp/127.0.0.1/$1) 2>/dev/null; }
wait_for() { for i in $(seq 100); do open $1 && return 0; sleep 0.3; done; echo "nothing answers on port $1" >&2; return 1; }
stop() {
    [ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -p "$run" -s stop 2>/dev/null || true
    for name in fastcgi smtp sqlserver; do
        [ -f "$run/$name.pid" ] && kill "$(cat "$run/$name.pid")" 2>/dev/null || true
        rm -f "$run/$name.pid"
    done
    rm -f "$run/nginx.pid"
}

case "$1" in
start)
    ./install.sh
    dotnet build 007_TORRADOR -nologo -v q -clp:ErrorsOnly >/dev/null
    mkdir -p "$run/temp"
    if ! open 1433; then
        python3 stubs/sqlserver/sqlserver.py --log "$run/sqlserver.log" >"$run/sqlserver.out" 2>&1 &
        echo $! >"$run/sqlserver.pid"
    fi
    if ! open 2525; then
        /usr/bin/python3 stubs/smtp-sink.py >"$run/smtp.log" 2>&1 &
        echo $! >"$run/smtp.pid"
    fi
    cd "$web"
    # No file watching: Mono would restart the app when setup writes Web.config, dropping the
    # answer of the request that wrote it.
    MONO_IOMAP=all MONO_MANAGED_WATCHER=disabled fastcgi-mono-server4 /applications=/:"$web"/ /socket=tcp:127.0.0.1:9000 >"$run/fastcgi.log" 2>&1 &
    echo $! >"$run/fastcgi.pid"
    cd "$root"
    cat >"$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $run/nginx-access.log;
    client_body_temp_path $run/temp/body;
    fastcgi_temp_path $run/temp/fastcgi;
    proxy_temp_path $run/temp/proxy;
    uwsgi_temp_path $run/temp/uwsgi;
    scgi_temp_path $run/temp/scgi;
    server {
        listen 127.0.0.1:8080;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    wait_for 1433 && wait_for 2525 && wait_for 9000
    nginx -c "$run/nginx.conf" -p "$run"
    echo "ExpenseLogger: http://127.0.0.1:8080/"
    ;;
stop)
    stop
    echo "ExpenseLogger stopped"
    ;;
*)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
