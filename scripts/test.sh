#!/usr/bin/env bash
# Builds everything, starts the database (scripts/db.sh) and runs all the tests on a clean checkout,
# installing the Debian packages it needs.
set -euo pipefail
cd "$(dirname "$0")/.."
export PATH="$PATH:/usr/sbin"
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v mariadbd >/dev/null || need+=(mariadb-server)
if [ ${#need[@]} -gt 0 ]; then
  sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
  $sudo apt-get update -q
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q "${need[@]}"
fi
dotnet build BLL.slnx
bash scripts/db.sh
dotnet test tests/Tests.csproj --no-build
