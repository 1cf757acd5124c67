#!/usr/bin/env bash
# Builds everything and runs all the tests on a clean checkout, installing the Debian packages it needs.
set -euo pipefail
cd "$(dirname "$0")/.."
need=()
command -v mono >/dev/null || need+=(mono-complete)
if [ ${#need[@]} -gt 0 ]; then
  sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
  $sudo apt-get update -q
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q "${need[@]}"
fi
dotnet build BLL.slnx
dotnet test tests/Tests.csproj --no-build
