#!/usr/bin/env bash
# Builds every part and runs the tests: installs what is missing, starts the private MariaDB
# (127.0.0.1:3307) with schema and seed, builds Security.sln and runs `dotnet test` under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
. .ci/services.sh
install_missing
start_mariadb
trap stop_mariadb EXIT
export MONO_IOMAP=all
dotnet build Security.sln -c Release -nologo -v q
xvfb-run -a -s "-screen 0 1920x1080x24" dotnet test tests/Tests.csproj -c Release --no-build -nologo "$@"
