#!/usr/bin/env bash
# Starts LMView: installs what is missing, starts the private MariaDB (127.0.0.1:3307) with schema
# and seed, builds Security.sln, starts three LittleMaster device stand-ins on free loopback ports
# (two of one family, one of another), creates the job card's stage folders and the ramp-test
# share's stand-in folders, writes the stand-ins' sim:// paths into LMView.exe.config
# (SimulatedDevices) and runs LMView under Mono, on $DISPLAY when there is one, else under
# xvfb-run. Everything it started stops when LMView ends.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
. .ci/services.sh
install_missing
start_mariadb

SIM_PIDS=()
cleanup() {
    local pid
    for pid in "${SIM_PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
    stop_mariadb
}
trap cleanup EXIT

dotnet build Security.sln -c Release -nologo -v q

# First port from $1 up that nothing listens on.
free_port() {
    local port=$1
    while (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do port=$((port + 1)); done
    echo "$port"
}

SIM_EXE=$ROOT/stubs/LittleMasterSimulator/bin/Release/net48/LittleMasterSimulator.exe
PORT1=$(free_port "${SIM_PORT:-47101}")
mono "$SIM_EXE" "$PORT1" 411040 SIM00001 </dev/null &
SIM_PIDS+=($!)
PORT2=$(free_port $((PORT1 + 1)))
mono "$SIM_EXE" "$PORT2" 411040 SIM00002 </dev/null &
SIM_PIDS+=($!)
PORT3=$(free_port $((PORT2 + 1)))
mono "$SIM_EXE" "$PORT3" 99962 SIM00003 </dev/null &
SIM_PIDS+=($!)

APP_DIR=$ROOT/004_LMView/bin/Release/net48
sed -i "s#<add key=\"SimulatedDevices\" value=\"[^\"]*\"#<add key=\"SimulatedDevices\" value=\"sim://127.0.0.1:$PORT1,sim://127.0.0.1:$PORT2,sim://127.0.0.1:$PORT3\"#" \
    "$APP_DIR/LMView.exe.config"

# The job card downloads its stage files into JobCard/<stage>/ beside LMView.exe; the factory ramp
# test uses the share \\server\allusers\RampTest\, which MONO_IOMAP=all maps to /server/allusers/RampTest/.
mkdir -p "$APP_DIR"/JobCard/{Calibration,NormalBatch,RampTest,Day7Test}
mkdir -p "/server/allusers/RampTest/Downloaded File" "/server/allusers/RampTest/Standard File"

# LMView opens 001.bin and its help file from the working directory.
cd "$APP_DIR"
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
    mono LMView.exe
else
    xvfb-run -a -s "-screen 0 1920x1080x24" mono LMView.exe
fi
