#!/bin/sh
# Builds Adapter with its tests and runs them under Mono in a virtual display, with a home
# folder of their own so that the user's settings and files are left alone.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q tests/Adapter.Tests/Adapter.Tests.csproj -o build-tests
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export HOME="$(mktemp -d)"
build=build-tests
. stubs/env.sh
xvfb-run -a mono "$runner" build-tests/Adapter.Tests.dll -parallel none
