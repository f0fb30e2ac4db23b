#!/usr/bin/env bash
# Builds the solution and runs every test under Mono inside a virtual X server.
set -eu
cd "$(dirname "$0")/.."
dotnet build PDFEditor.slnx -nologo -v q
dll=$(dotnet msbuild tests/PDFEditor.Tests/PDFEditor.Tests.csproj -nologo -getProperty:TargetPath)
# The runner sits beside the tests, so that Application.StartupPath finds Graphics/ and the native libraries.
cp "$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')"/xunit.runner.console/2.9.3/tools/net48/* "$(dirname "$dll")"
MONO_IOMAP=all USERPROFILE=$HOME xvfb-run -a -s "-screen 0 1280x1024x24" mono "$(dirname "$dll")/xunit.console.exe" "$dll" -noshadow "$@"
