#!/bin/sh
# Stand-in for the host's help viewer: Mono's Help.ShowHelp starts $MONO_HELP_VIEWER with a
# file:// URL, and Debian's xchm, which shows the manual, takes a plain path.
exec xchm "${1#file://}"
