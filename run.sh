#!/usr/bin/env bash
# Starts the server stand-in (its console lines go to standard error), then the Player (the host
# running the app), which reads commands from standard input. Stops the server when the Player ends.
# The log upload goes to a local SFTP server (stubs/sftp-setup.sh starts it when it can).
# The app keeps its data (AppData-run/, AppData/) in the folder it is started from.
set -euo pipefail
repo=$(cd "$(dirname "$0")" && pwd)
dotnet build "$repo/MyopiaControl.sln" -v q -nologo >&2
eval "$("$repo/stubs/sftp-setup.sh")"
exec 3< <(exec dotnet "$repo/stubs/Server/bin/Debug/net10.0/Server.dll" </dev/null 2>&1)
server=$!
trap 'kill "$server" 2>/dev/null || true' EXIT
# Its first line says it listens; the rest follows on standard error.
read -r line <&3
echo "[server] $line" >&2
[[ $line == *listening:* ]] || { sed 's/^/[server] /' <&3 >&2; exit 1; }
sed -u 's/^/[server] /' <&3 >&2 &
dotnet "$repo/stubs/Player/bin/Debug/net10.0/Player.dll"
