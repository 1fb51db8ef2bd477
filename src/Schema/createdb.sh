#!/bin/sh
# Creates the database files of the program in <targetdir> from the SQL beside this script, where they
# are missing: LanriNor.mde (front end), WTData.mdb (back end), WTLang.mdb (translations). They are
# SQLite files for the database stand-in (stubs/Jet). Then points the front end's linked tables at the
# absolute path of the back end.
# Usage: createdb.sh <targetdir>
set -e
if [ $# -ne 1 ]; then
	echo "usage: $0 <targetdir>" >&2
	exit 2
fi
command -v sqlite3 >/dev/null || { echo "$0: sqlite3 is needed" >&2; exit 1; }
schema=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
target=$(cd "$1" && pwd)

create() {
	if [ ! -f "$target/$1" ]; then
		sqlite3 "$target/$1" < "$schema/$2" >/dev/null
		echo "created $target/$1"
	fi
}
create WTData.mdb WTData.sql
create WTLang.mdb WTLang.sql
create LanriNor.mde LanriNor.sql

backend=$(printf '%s' "$target/WTData.mdb" | sed "s/'/''/g")
# Only links that point elsewhere are written, so an unchanged front end keeps its file time (the start
# waits for links written in the last seconds, Startup.WaitForAccessLinksActualized).
sqlite3 "$target/LanriNor.mde" "UPDATE [MSysObjects] SET [Database] = '$backend', [Connect] = ';DATABASE=$backend' WHERE [Type] = 6 AND [Database] IS NOT '$backend';"
