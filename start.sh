#!/usr/bin/env bash
# Starts LMView (completed by the issue that brings in Program.cs).
echo "LMView does not start yet: its main window is not in the build." >&2
exit 1
