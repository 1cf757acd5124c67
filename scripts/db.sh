#!/usr/bin/env bash
# Starts the project's database on this machine: a private MariaDB on a loopback port (its data in .db/),
# loads DAL/sql/ in name order into an empty database `plan`, then starts SQL Server's stand-in
# (stubs/SqlServer/) on loopback in front of it. Ports: DB_PORT (3307) and TDS_PORT (14330).
set -euo pipefail
cd "$(dirname "$0")/.."
export PATH="$PATH:/usr/sbin"
root=$PWD; run=$root/.db; sock=$run/mariadb.sock
DB_PORT=${DB_PORT:-3307}; TDS_PORT=${TDS_PORT:-14330}
mkdir -p "$run"
for pid in "$run"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true; done
sleep 1
if [ ! -d "$run/data/mysql" ]; then
  mariadb-install-db --no-defaults --datadir="$run/data" --user="$(id -un)" --skip-test-db >"$run/install.log" 2>&1
fi
setsid mariadbd --no-defaults --datadir="$run/data" --socket="$sock" --port="$DB_PORT" --bind-address=127.0.0.1 \
  --skip-grant-tables --user="$(id -un)" --pid-file="$run/mariadb.pid" --log-error="$run/mariadb.log" \
  --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --max-connections=2000 </dev/null >/dev/null 2>&1 &
for i in $(seq 60); do mariadb-admin --no-defaults --socket="$sock" ping >/dev/null 2>&1 && break; sleep 0.5; done
mariadb --no-defaults --socket="$sock" -e "DROP DATABASE IF EXISTS plan; CREATE DATABASE plan"
for f in DAL/sql/*.sql; do
  [ -e "$f" ] && mariadb --no-defaults --socket="$sock" plan <"$f"
done
dotnet build stubs/SqlServer/SqlServer.csproj -c Release -o "$run/stand-in" -v q -nologo
MARIADB="Server=127.0.0.1;Port=$DB_PORT;User ID=root;Database=plan" TDS_PORT=$TDS_PORT \
  setsid dotnet "$run/stand-in/SqlServer.dll" </dev/null >"$run/stand-in.log" 2>&1 &
echo $! >"$run/stand-in.pid"
for i in $(seq 60); do (echo >/dev/tcp/127.0.0.1/"$TDS_PORT") 2>/dev/null && break; sleep 0.5; done
echo "MariaDB on 127.0.0.1:$DB_PORT, SQL Server stand-in on 127.0.0.1:$TDS_PORT"
