#!/usr/bin/env bash
# Builds the plug-in's sample database and registers it as the four system ODBC DSNs the
# record sets connect to (quavevelFans, exampleFans, FanCatalog, PlugFanData). Run as root.
# Idempotent: packages are installed only when missing, the database is rebuilt from
# schema.sql + sample-data.sql on every run, and the four DSN sections in /etc/odbc.ini are
# replaced while any other sections are kept.
set -euo pipefail

DIR="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
BUILD="$DIR/build"
DB="$BUILD/plugin.db"
ODBCINI="${ODBCINI:-/etc/odbc.ini}"   # another file (unixODBC user DSNs) when ODBCINI is set
DSNS="quavevelFans exampleFans FanCatalog PlugFanData"

have_driver() { [ -f /etc/odbcinst.ini ] && grep -q '^\[SQLite3\]' /etc/odbcinst.ini; }

if ! command -v isql >/dev/null 2>&1 || ! command -v sqlite3 >/dev/null 2>&1 || ! have_driver; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq unixodbc libsqliteodbc sqlite3 >/dev/null
fi
if ! have_driver; then
    # The package normally registers the driver itself; register it by name if it did not.
    printf '[SQLite3]\nDescription=SQLite3 ODBC Driver\nDriver=libsqlite3odbc.so\nSetup=libsqlite3odbc.so\nUsageCount=1\n' \
        | odbcinst -i -d -r >/dev/null
fi

mkdir -p "$BUILD"
TMP="$(mktemp "$BUILD/plugin.db.XXXXXX")"
trap 'rm -f "$TMP"' EXIT
sqlite3 -bail "$TMP" < "$DIR/schema.sql"
sqlite3 -bail "$TMP" < "$DIR/sample-data.sql"
# The data files live in build/data/: the DataPath row points there, so CreateDataFiles writes
# them there and PluginEngine, which takes its path from the database, reads them from there.
mkdir -p "$BUILD/data"
sqlite3 -bail "$TMP" ".parameter set @path \"'$BUILD/data/'\"" \
    "UPDATE DataCreationMethod SET Value = @path WHERE Action = 'DataPath'"
chmod 644 "$TMP"
mv -f "$TMP" "$DB"
trap - EXIT

# Drop any earlier sections of the four DSNs, then append them pointing at the new file.
# NoCreat=1: a missing database file fails the connection instead of creating an empty one.
touch "$ODBCINI"
awk -v names="$DSNS" '
    BEGIN { n = split(names, a, " "); for (i = 1; i <= n; i++) drop["[" a[i] "]"] = 1 }
    /^[ \t]*\[/ { s = $0; gsub(/[ \t]/, "", s); skip = (s in drop) }
    !skip
' "$ODBCINI" > "$ODBCINI.new"
for dsn in $DSNS; do
    printf '[%s]\nDescription=Plug-fan plug-in sample data\nDriver=SQLite3\nDatabase=%s\nNoCreat=1\n\n' "$dsn" "$DB"
done >> "$ODBCINI.new"
mv -f "$ODBCINI.new" "$ODBCINI"
chmod 644 "$ODBCINI"

echo "plug-in database ready: $DB ($(sqlite3 "$DB" 'SELECT count(*) FROM sqlite_master WHERE type="table"') tables; DSNs $DSNS in $ODBCINI)"
