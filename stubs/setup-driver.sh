#!/bin/sh
# STAND-IN for the NVIDIA driver's installation. Seeds, where missing (it never overwrites what nHancer changed):
# - the display driver's key in Mono's registry (MONO_REGISTRY_PATH, else /etc/mono/registry), the DeviceKey that
#   libwinstub.so's EnumDisplayDevices reports, with a few global values (4-byte little-endian binaries):
#   VSync forced off (D3D_60461791 0x08416747, Ogl_DefaultSwapInterval 0xFFFFFFFF), triple buffering on,
#   image quality "high quality" (D3D/Ogl_QualityEnhancements 0xFFFFFFF6), 2 prerendered frames;
# - the HKCU NVTweak colour schemes (in $HOME/.mono/registry);
# - the driver's nvapps.xml (driver/nvapps.xml) where nHancer reads it under Mono: the System32 copy, the file
#   "\nvapps.xml" in the working folder $HOME/.windows/system32, and the ProgramData copy, "/usr/share\NVIDIA\nvapps.xml"
#   (the file named "share\NVIDIA\nvapps.xml" in /usr; COMMON_APPDATA replaces /usr/share, as the tests do);
# - the common Start Menu and Desktop folders that libwinstub.so's SHGetSpecialFolderPath reports.
set -e
here=$(cd "$(dirname "$0")" && pwd)
video="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/system/currentcontrolset/control/video/{d0a2f3c1-7e45-4b8a-9f21-3c6e8b1d0a57}/0000"
schemes="$HOME/.mono/registry/CurrentUser/software/nvidia corporation/global/nvtweak/devices/0/color/schemes"
sysdir="$HOME/.windows/system32"
common="${COMMON_APPDATA:-/usr/share}"

seed() { # seed FILE: writes standard input to FILE unless it exists
	mkdir -p "$(dirname "$1")"
	if [ -e "$1" ]; then cat >/dev/null; else cat >"$1"; fi
}

seed "$video/values.xml" <<'XML'
<values>
<value name="D3D_60461791" type="bytearray">R2dBCA==</value>
<value name="Ogl_DefaultSwapInterval" type="bytearray">/////w==</value>
<value name="Ogl_TripleBuffer" type="bytearray">AQAAAA==</value>
<value name="D3D_QualityEnhancements" type="bytearray">9v///w==</value>
<value name="Ogl_QualityEnhancements" type="bytearray">9v///w==</value>
<value name="D3D_98764205" type="bytearray">AgAAAA==</value>
<value name="Ogl_MaxFramesAllowed" type="bytearray">AgAAAA==</value>
</values>
XML
seed "$schemes/values.xml" <<'XML'
<values>
<value name="Default" type="string"></value>
<value name="Gaming" type="string"></value>
<value name="Movie" type="string"></value>
</values>
XML
seed "$sysdir/\\nvapps.xml" <"$here/driver/nvapps.xml"
seed "$common\\NVIDIA\\nvapps.xml" <"$here/driver/nvapps.xml"
mkdir -p "$common/Microsoft/Windows/Start Menu" "$common/Desktop"
