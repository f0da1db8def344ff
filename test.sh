#!/usr/bin/env bash
# Builds every part and runs the tests: installs what is missing, starts the private MariaDB
# (127.0.0.1:3307) with schema and seed, builds Security.sln and runs `dotnet test` under one Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
. .ci/services.sh
install_missing
start_mariadb
XVFB_PID= XVFB_DISPLAY=$(mktemp) LOG=$(mktemp)
trap 'stop_mariadb; [ -z "$XVFB_PID" ] || kill "$XVFB_PID"; rm -f "$XVFB_DISPLAY" "$LOG"' EXIT
export MONO_IOMAP=all
dotnet build Security.sln -c Release -nologo -v q
# One X server for every test host, started once: Xvfb writes its display number to fd 3 once it
# accepts clients. (A fresh xvfb-run per host now and then left the next host with no display.)
Xvfb -displayfd 3 -screen 0 1920x1080x24 -nolisten tcp -noreset 3>"$XVFB_DISPLAY" >/dev/null 2>&1 &
XVFB_PID=$!
for _ in $(seq 1 100); do [ -s "$XVFB_DISPLAY" ] && break; sleep 0.1; done
export DISPLAY=:$(cat "$XVFB_DISPLAY")
# Each area that starts the LMView program runs in a test host of its own: Mono's WinForms keeps
# process-wide state (the thread of its first control, ended message loops) that one program start
# leaves to the next; and each takes fresh device stand-ins.
# Mono's WinForms and libgdiplus now and then crash or stall a host ("Test Run Aborted", or no end):
# such a host runs once more. A host whose tests fail is not run again.
# Each run starts in a process group of its own (setsid), and what is left of that group when it
# ends (a test host Mono left running) is ended by the group's id: no other run's processes.
run_tests() {
    local try rc pid
    for try in 1 2; do
        set +e
        setsid timeout 300 dotnet test tests/Tests.csproj -c Release --no-build -nologo --filter "$1" >"$LOG" 2>&1 &
        pid=$!
        tail -f --pid="$pid" "$LOG"
        wait "$pid"
        rc=$?
        set -e
        kill -- -"$pid" 2>/dev/null || true
        [ "$rc" = 0 ] && return 0
        [ "$rc" = 124 ] || grep -q "Test Run Aborted" "$LOG" || return "$rc"
        echo "test host crashed or stalled; running it again"
    done
    return "$rc"
}
run_tests "FullyQualifiedName!~.DeviceJobs.&FullyQualifiedName!~.DataJobs.&FullyQualifiedName!~.AdminJobs.&FullyQualifiedName!~.Window."
run_tests "FullyQualifiedName~.DeviceJobs."
run_tests "FullyQualifiedName~.AdminJobs.FactoryDeviceJobTests."
run_tests "FullyQualifiedName~.AdminJobs.&FullyQualifiedName!~.AdminJobs.FactoryDeviceJobTests."
run_tests "FullyQualifiedName~.DataJobs."
run_tests "FullyQualifiedName~.Window."
