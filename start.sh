#!/usr/bin/env bash
# Builds if needed, starts the service stand-in, installs the shipped configuration and
# translations under $PUBLIC the way an installer would (an existing install is kept), and starts
# the EPLAN stand-in with the add-in.
set -euo pipefail
cd "$(dirname "$0")"
root="$(pwd)"
bash scripts/prerequisites.sh
dotnet build ObteMex.slnx -nologo -v quiet

export MONO_IOMAP=all
export PUBLIC="${PUBLIC:-$HOME/Public}"
export PATH="$root/stubs/bin:$PATH"
version="${EPLAN_VERSION:-2023.0.3}"
source scripts/services.sh
trap '[ -z "$OBTEMEX_SERVICES_PID" ] || kill "$OBTEMEX_SERVICES_PID"' EXIT

# The folders CheckConfigurationFolder computes: $PUBLIC/Eplan\ObteMex/<EPLAN major version>/...
install="$PUBLIC/Eplan/ObteMex/${version%%.*}"
mkdir -p "$install/Configs" "$install/Translations" "$install/Logs" "$PUBLIC/Eplan/Data"
if [ ! -f "$install/Configs/local.config" ]; then
    sed "s|<PathToConfig>.*</PathToConfig>|<PathToConfig>https://localhost:$OBTEMEX_SERVICES_PORT/definitions.xml</PathToConfig>|" \
        ObteMex.Configuration/Resources/global.config > "$install/Configs/global.config"
    sed "s|<PathToGlobalConfig>.*</PathToGlobalConfig>|<PathToGlobalConfig>$install/Configs/global.config</PathToGlobalConfig>|" \
        ObteMex.Configuration/Resources/local.config > "$install/Configs/local.config"
fi
[ -f "$install/Translations/translations.xml" ] || cp ObteMex.Localization/Resources/translations.xml "$install/Translations/"
[ -f "$PUBLIC/Eplan/Data/parts.xml" ] || cp stubs/data/parts.xml "$PUBLIC/Eplan/Data/"
[ -f "$PUBLIC/Eplan/Data/project.xml" ] || cp stubs/data/project.xml "$PUBLIC/Eplan/Data/"

run=(mono stubs/Host/bin/Debug/net48/EplanHost.exe
     --addin Eplan.EplAddin.ObteMex/bin/Debug/net48/Eplan.EplAddin.ObteMex.dll
     --parts "$PUBLIC/Eplan/Data/parts.xml" --project "$PUBLIC/Eplan/Data/project.xml" --version "$version")
if [ -n "${DISPLAY:-}" ]; then
    "${run[@]}"
else
    xvfb-run -a "${run[@]}"
fi
