#!/usr/bin/env bash
# Installs Debian's Mono, WinForms, WCF, libgdiplus and Xvfb where they are missing.
packages="mono-devel libmono-system-windows-forms4.0-cil libmono-system-servicemodel4.0a-cil ca-certificates-mono libgdiplus xvfb xdotool"
missing=""
for package in $packages; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    sudo=""
    [ "$(id -u)" = 0 ] || sudo=sudo
    $sudo apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq $missing >/dev/null
fi
