#!/usr/bin/env bash
# Starts the service stand-in (stubs/services) in the background unless it already answers, and
# waits until it does. Sourced by test.sh and start.sh; sets OBTEMEX_SERVICES_PID when it started one.
export OBTEMEX_SERVICES_PORT="${OBTEMEX_SERVICES_PORT:-8443}"
OBTEMEX_SERVICES_PID=""
services_up() {
    python3 -c "import socket,sys; socket.create_connection(('localhost', int(sys.argv[1])), 1)" "$OBTEMEX_SERVICES_PORT" 2>/dev/null
}
if ! services_up; then
    python3 "$(dirname "${BASH_SOURCE[0]}")/../stubs/services/server.py" &
    OBTEMEX_SERVICES_PID=$!
    for _ in $(seq 1 60); do
        services_up && break
        sleep 0.5
    done
fi
