#!/usr/bin/env bash
# Builds AlreNix and runs its tests under Xvfb; the tests play the InSim host on 127.0.0.1:17480 and start the mail stand-in.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
export INSIM_HOST=127.0.0.1
xvfb-run -a dotnet test tests/AlreNix.Tests
