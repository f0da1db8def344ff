# Shared by ./test.sh and ./start.sh: installs what is missing and runs the private MariaDB.
# Source it; it defines functions only.

install_missing() {
    local need=()
    command -v mono >/dev/null || need+=(mono-complete)
    [ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
    command -v xvfb-run >/dev/null || need+=(xvfb xauth)
    command -v mariadbd >/dev/null || command -v mysqld >/dev/null || need+=(mariadb-server)
    command -v mysqldump >/dev/null || need+=(mariadb-client)
    command -v mosquitto >/dev/null || [ -x /usr/sbin/mosquitto ] || need+=(mosquitto)
    command -v socat >/dev/null || need+=(socat)
    command -v pdftotext >/dev/null || need+=(poppler-utils)
    command -v xdg-open >/dev/null || need+=(xdg-utils)
    command -v xpdf >/dev/null || need+=(xpdf)
    [ -d /usr/share/fonts/truetype/dejavu ] || need+=(fonts-dejavu-core)
    if [ ${#need[@]} -gt 0 ]; then
        local sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
        $sudo apt-get update -q
        DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q --no-install-recommends "${need[@]}"
    fi
}

DB_DIR=${DB_DIR:-/tmp/lmview-mariadb}
DB_SOCK=$DB_DIR/mysqld.sock
DB_STARTED=0

db_root() { mariadb --no-defaults -uroot -S "$DB_SOCK" "$@"; }

# Starts MariaDB on 127.0.0.1:3307 unless it already answers there, then loads schema and seed
# (the scripts create only what is missing, so loading twice changes nothing).
start_mariadb() {
    local root; root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
    if ! db_root -e 'select 1' >/dev/null 2>&1; then
        mkdir -p "$DB_DIR"
        local user=(); [ "$(id -u)" = 0 ] && user=(--user=root)
        if [ ! -d "$DB_DIR/data/mysql" ]; then
            mariadb-install-db --no-defaults "${user[@]}" --datadir="$DB_DIR/data" \
                --auth-root-authentication-method=socket >"$DB_DIR/install.log" 2>&1
        fi
        mariadbd --no-defaults "${user[@]}" --datadir="$DB_DIR/data" --port=3307 \
            --bind-address=127.0.0.1 --socket="$DB_SOCK" --pid-file="$DB_DIR/mysqld.pid" \
            --log-error="$DB_DIR/error.log" >/dev/null 2>&1 &
        for _ in $(seq 1 60); do db_root -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
        DB_STARTED=1
    fi
    db_root <<'SQL'
CREATE DATABASE IF NOT EXISTS lmaudittrailmd;
CREATE DATABASE IF NOT EXISTS lmview;
CREATE USER IF NOT EXISTS 'lmaudittrailmd'@'localhost' IDENTIFIED BY 'YOUR_DB_PASSWORD';
CREATE USER IF NOT EXISTS 'lmaudittrailmd'@'127.0.0.1' IDENTIFIED BY 'YOUR_DB_PASSWORD';
GRANT ALL ON lmaudittrailmd.* TO 'lmaudittrailmd'@'localhost';
GRANT ALL ON lmaudittrailmd.* TO 'lmaudittrailmd'@'127.0.0.1';
GRANT ALL ON lmview.* TO 'lmaudittrailmd'@'localhost';
GRANT ALL ON lmview.* TO 'lmaudittrailmd'@'127.0.0.1';
GRANT PROCESS, RELOAD ON *.* TO 'lmaudittrailmd'@'localhost';
GRANT PROCESS, RELOAD ON *.* TO 'lmaudittrailmd'@'127.0.0.1';
SQL
    local f
    for f in "$root"/001_AuditTrail/src/db/*.sql; do [ -e "$f" ] && db_root lmaudittrailmd <"$f"; done
    for f in "$root"/004_LMView/src/com/dalrodor/lmview/ado/*.sql; do [ -e "$f" ] && db_root lmview <"$f"; done
    return 0
}

stop_mariadb() {
    if [ "${KEEP_DB:-0}" != 1 ] && [ "$DB_STARTED" = 1 ] && [ -f "$DB_DIR/mysqld.pid" ]; then
        kill "$(cat "$DB_DIR/mysqld.pid")" 2>/dev/null || true
        sleep 2
    fi
}
