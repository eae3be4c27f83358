#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono, each run with its own registry, temp and home folders.
set -eu
cd "$(dirname "$0")/.."
t=$(mktemp -d)
export NUGET_PACKAGES=${NUGET_PACKAGES:-$HOME/.nuget/packages} DOTNET_CLI_HOME=${DOTNET_CLI_HOME:-$HOME}
export MONO_IOMAP=all MONO_REGISTRY_PATH=$t/registry TMPDIR=$t/tmp HOME=$t/home
mkdir -p "$MONO_REGISTRY_PATH" "$TMPDIR" "$HOME/.config/fontconfig"
cp fonts.conf "$HOME/.config/fontconfig/"
dotnet build FrontEnd.sln
dotnet test tests/FrontEnd.Tests.csproj "$@"
