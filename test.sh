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
# Each area that starts the LMView program runs in a test host of its own: Mono's WinForms keeps
# process-wide state (the thread of its first control, ended message loops) that one program start
# leaves to the next; and each takes fresh device stand-ins.
run_tests() {
    xvfb-run -a -s "-screen 0 1920x1080x24" dotnet test tests/Tests.csproj -c Release --no-build -nologo --filter "$1"
}
run_tests "FullyQualifiedName!~.DeviceJobs.&FullyQualifiedName!~.DataJobs.&FullyQualifiedName!~.AdminJobs.&FullyQualifiedName!~.Window."
run_tests "FullyQualifiedName~.DeviceJobs."
run_tests "FullyQualifiedName~.AdminJobs.FactoryDeviceJobTests."
run_tests "FullyQualifiedName~.AdminJobs.&FullyQualifiedName!~.AdminJobs.FactoryDeviceJobTests."
run_tests "FullyQualifiedName~.DataJobs."
run_tests "FullyQualifiedName~.Window."
