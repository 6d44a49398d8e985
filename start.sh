#!/usr/bin/env bash
# Starts AddonsDuck under Mono against the addons service stand-in (stubs/AddonsService) on 127.0.0.1.
set -euo pipefail
cd "$(dirname "$0")"
app=src/AddonsDuck/bin/Debug/net48
stub=stubs/AddonsService/bin/Debug/net48
dotnet build -v q -nologo src/AddonsDuck >/dev/null
dotnet build -v q -nologo stubs/AddonsService >/dev/null

# the stand-in prints its address on its first line
coproc STUB { exec mono "$stub/AddonsService.exe"; }
trap 'kill "$STUB_PID" 2>/dev/null' EXIT
read -r baseUrl <&"${STUB[0]}"
sed -i "s#key=\"baseUrl\" value=\"[^\"]*\"#key=\"baseUrl\" value=\"$baseUrl\"#" "$app/AddonsDuck.exe.config"
echo "addons service stand-in: $baseUrl"

# a stand-in game folder, to choose with 设置wow路径
game="$PWD/wow"
if [ ! -d "$game" ]; then
  mkdir -p "$game/_classic_/Interface/AddOns" "$game/_retail_/Interface/AddOns"
  touch "$game/World of Warcraft Launcher.exe"
fi
echo "game folder stand-in: $game"

cd "$app" && mono AddonsDuck.exe
