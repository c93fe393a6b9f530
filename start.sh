#!/usr/bin/env bash
# Starts the site: builds, makes the database from the SQL files when it is missing, serves src/
# with mono-fastcgi-server4 behind nginx, both on 127.0.0.1, until stopped (Ctrl-C).
# Settings: BUDGETING_PORT (8080), BUDGETING_FCGI_PORT (9000), BUDGETING_DB (src/App_Data/Budgeting.db).
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
port="${BUDGETING_PORT:-8080}"
fcgi="${BUDGETING_FCGI_PORT:-9000}"
export BUDGETING_DB="${BUDGETING_DB:-$root/src/App_Data/Budgeting.db}"
dotnet build "$root/src/Budgeting.csproj" -nologo -v q >&2
if [ ! -f "$BUDGETING_DB" ]; then
  mkdir -p "$(dirname "$BUDGETING_DB")"
  cat "$root/src/Budgeting.sql" "$root/stubs/Resources/Resources.sql" | sqlite3 "$BUDGETING_DB"
fi
run="$(mktemp -d)"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/error.log;
daemon off;
events {}
http {
  access_log off;
  client_body_temp_path $run;
  fastcgi_temp_path $run;
  server {
    listen 127.0.0.1:$port;
    location / {
      root $root/src;
      fastcgi_pass 127.0.0.1:$fcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:"$fcgi" >"$run/mono.log" 2>&1 &
mono_pid=$!
nginx -c "$run/nginx.conf" &
nginx_pid=$!
trap 'kill $mono_pid $nginx_pid 2>/dev/null; rm -rf "$run"' EXIT INT TERM
echo "Budgeting: http://127.0.0.1:$port/Applet.axd"
wait -n $mono_pid $nginx_pid
