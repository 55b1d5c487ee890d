#!/usr/bin/env bash
# Builds the solution and runs its tests under Mono and Xvfb, with the service stand-in running.
set -euo pipefail
cd "$(dirname "$0")"
bash scripts/prerequisites.sh
export MONO_IOMAP=all
export PATH="$(pwd)/stubs/bin:$PATH"
source scripts/services.sh
trap '[ -z "$OBTEMEX_SERVICES_PID" ] || kill "$OBTEMEX_SERVICES_PID"' EXIT
xvfb-run -a dotnet test ObteMex.slnx "$@"
