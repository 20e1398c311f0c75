#!/usr/bin/env bash
# Starts the program: sets up the database (setup.sh), serves the feed API and Flow stand-ins
# (stubs/web) on localhost:8088, and runs the program under Mono, under Xvfb where no display is.
set -e
cd "$(dirname "$0")"
bash setup.sh
dotnet build src
python3 -m http.server 8088 --bind 127.0.0.1 --directory stubs/web >/dev/null 2>&1 &
trap 'kill $!' EXIT
feeds='http://localhost:8088/feeds/{0}.json'
export FEED_URL="${FEED_URL:-$feeds}" MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then mono src/bin/Debug/net48/dummyReader.exe; else xvfb-run -a mono src/bin/Debug/net48/dummyReader.exe; fi
