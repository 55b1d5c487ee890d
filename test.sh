#!/usr/bin/env bash
# Builds the solution and runs its tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
bash scripts/prerequisites.sh
export MONO_IOMAP=all
xvfb-run -a dotnet test ObteMex.slnx "$@"
