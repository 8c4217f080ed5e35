#!/usr/bin/env bash
# The test command: builds the solution, then runs every test under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Program.slnx -nologo -v q
export MONO_IOMAP=all
xvfb-run -a dotnet test Program.slnx --no-build -nologo
