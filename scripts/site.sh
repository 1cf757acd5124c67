#!/usr/bin/env bash
# Builds, starts the database (scripts/db.sh), then serves Web/ with Mono's fastcgi-mono-server4 behind
# nginx on a loopback port (SITE_PORT, 8080), installing the Debian packages it needs when they are missing.
set -euo pipefail
cd "$(dirname "$0")/.."
export PATH="$PATH:/usr/sbin"
root=$PWD; run=$root/.db; SITE_PORT=${SITE_PORT:-8080}; FCGI_PORT=${FCGI_PORT:-9000}
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v mariadbd >/dev/null || need+=(mariadb-server)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx)
if [ ${#need[@]} -gt 0 ]; then
  sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
  $sudo apt-get update -q
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q "${need[@]}"
fi
dotnet build BLL.slnx -v q -nologo
bash scripts/db.sh
for pid in "$run/fastcgi.pid" "$run/nginx/nginx.pid"; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true; done
mkdir -p "$run/nginx/logs"
setsid fastcgi-mono-server4 /applications=/:"$root/Web" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
  </dev/null >"$run/fastcgi.log" 2>&1 &
echo $! >"$run/fastcgi.pid"
cat >"$run/nginx/nginx.conf" <<CONF
pid $run/nginx/nginx.pid;
error_log $run/nginx/logs/error.log;
events {}
http {
  access_log $run/nginx/logs/access.log;
  client_body_temp_path $run/nginx; proxy_temp_path $run/nginx; fastcgi_temp_path $run/nginx;
  uwsgi_temp_path $run/nginx; scgi_temp_path $run/nginx;
  server {
    listen 127.0.0.1:$SITE_PORT;
    root $root/Web;
    location / {
      index Default.aspx;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nginx -p "$run/nginx" -c "$run/nginx/nginx.conf"
for i in $(seq 120); do (echo >/dev/tcp/127.0.0.1/"$FCGI_PORT") 2>/dev/null && break; sleep 0.5; done
echo "Open http://127.0.0.1:$SITE_PORT/Default.aspx"
