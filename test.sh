#!/usr/bin/env bash
# Builds the controller, the emulator and the tests, then runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Minenor.Tests/Minenor.Tests.csproj -v q -nologo
dotnet build emulator/MinenorEmulator.csproj -v q -nologo
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mono "$runner" tests/Minenor.Tests/bin/Debug/net48/Minenor.Tests.dll -parallel none -noshadow "$@"
