#!/usr/bin/env bash
# Starts everything as ./start.sh does, in the background with the tables in memory, runs the
# tests against http://127.0.0.1:8080/, then stops what it started (start.sh's process group).
cd "$(dirname "$0")"
AZURITE_STORAGE=--inMemoryPersistence setsid ./start.sh &
pid=$!
for attempt in $(seq 900); do
    curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx && break
    kill -0 $pid 2>/dev/null || { echo "start.sh stopped before the site answered"; exit 1; }
    sleep 2
done
dotnet test tests
result=$?
kill -- -$pid
exit $result
