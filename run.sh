#!/usr/bin/env bash
# Starts the server stand-in, then the Player (the host running the app), which reads commands
# from standard input. Stops the server when the Player ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MyopiaControl.sln -v q -nologo >&2
dotnet stubs/Player/bin/Debug/net10.0/Player.dll
