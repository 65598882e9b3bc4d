#!/usr/bin/env bash
# Stands in for the report runtime's installer: writes the uninstall entry an installed runtime leaves in
# HKLM (Mono's registry), which GlossTools' Report command reads before it opens the report dialog
# (DisplayVersion at least 10.5.2.0). The report stand-in itself (CrystalReports.dll) needs no entry.
#
#   bash stubs/CrystalReports/register-runtime.sh            # register
#   bash stubs/CrystalReports/register-runtime.sh --remove   # remove the entry again
set -euo pipefail
key='SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{CE26F10F-C80F-4377-908B-1B7882AE2CE3}'
if [ "${1:-}" = "--remove" ]; then
    csharp -e "Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@\"$key\", false);"
else
    csharp -e "using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"$key\")) { k.SetValue(\"DisplayName\", \"Report runtime (stand-in)\"); k.SetValue(\"DisplayVersion\", \"10.5.2.0\"); }"
fi
