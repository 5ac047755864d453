#!/usr/bin/env bash
# Starts the site in the foreground on http://127.0.0.1:$PORT/ (default 8080): Debian's
# fastcgi-mono-server4 behind nginx, serving $WEBROOT (default GalleNor/src, built with
# `dotnet build GalleNor`), with the licence server stand-in of stubs/ on $PORT+2.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
PORT=${PORT:-${1:-8080}}
WEBROOT=$(cd "${WEBROOT:-$here/GalleNor/src}" && pwd)
FASTCGI_PORT=$((PORT + 1))
LICENSE_PORT=$((PORT + 2))
run=$(mktemp -d /tmp/gallenor-run.XXXXXX)
mkdir -p "$run/logs" "$run/tmp"
chmod 755 "$run"  # nginx workers keep large request bodies in $run/tmp
sed "s/LICENSE_PORT/$LICENSE_PORT/" "$here/stubs/license-server.conf" > "$run/license-server.conf"
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
error_log $run/logs/error.log;
pid $run/nginx.pid;
events { worker_connections 256; }
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $run/tmp/body;
    proxy_temp_path $run/tmp/proxy;
    fastcgi_temp_path $run/tmp/fastcgi;
    uwsgi_temp_path $run/tmp/uwsgi;
    scgi_temp_path $run/tmp/scgi;
    client_max_body_size 20m;
    include $run/license-server.conf;
    server {
        listen 127.0.0.1:$PORT;
        root $WEBROOT;
        index index.aspx default.aspx;
        location ~ ^/(bin|obj|App_Data|App_Browsers)/ { deny all; }
        location ~ \.(config|cs|csproj|sql|mdb|master|ascx)$ { deny all; }
        location ~ \.(aspx|ashx|asmx|axd)$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
pids=()
cleanup() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$run"; }
trap cleanup EXIT INT TERM
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
pids+=($!)
# Outgoing requests of the site (the licence check) go to the licence server stand-in. Mono's
# file watchers are off: Mono restarts the application on a web.config change (install/step1
# writes it on every load) by aborting the request in flight. Restart after a rebuild.
MONO_MANAGED_WATCHER=disabled MONO_IOMAP=all http_proxy=http://127.0.0.1:$LICENSE_PORT/ no_proxy=127.0.0.1,localhost \
    fastcgi-mono-server4 /applications=/:"$WEBROOT" /socket=tcp:127.0.0.1:$FASTCGI_PORT &
pids+=($!)
echo "GalleNor on http://127.0.0.1:$PORT/ (web root $WEBROOT)"
wait -n
