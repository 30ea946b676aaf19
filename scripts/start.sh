#!/usr/bin/env bash
# Starts AlreNix on the current display against this machine. Start the InSim host stand-in first (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build src/AlreNix/AlreNix.csproj
/usr/bin/python3 stubs/mail_server.py &
mail=$!
trap 'kill $mail' EXIT
INSIM_HOST=127.0.0.1 SMTP_HOST=localhost mono src/AlreNix/bin/Debug/net48/AlreNix.exe
