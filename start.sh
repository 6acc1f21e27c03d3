#!/usr/bin/env bash
# Builds and starts the program: first the SQL Server stand-in (BELVILIA_CRM made from BELVILIA_CRM.sql when new,
# with the user and password of LOGINSQL.BSC; databases in $BELVILIA_DATA, default ~/.belvilia), then the form.
# The stand-in stops when the program closes. Without a display the form runs under Xvfb.
set -eu
cd "$(dirname "$0")"
dotnet build stubs/SqlServer -v q -nologo
dotnet build src/DOCUMENT_LINK_BELVILIA/DOCUMENT_LINK_BELVILIA -v q -nologo
app=src/DOCUMENT_LINK_BELVILIA/DOCUMENT_LINK_BELVILIA/bin/Debug/net48
key=$(printf Belvilia | md5sum | cut -c1-32)
user=$(sed -n 3p $app/LOGINSQL.BSC)
password=$(sed -n 4p $app/LOGINSQL.BSC | openssl enc -d -des-ede3 -K "$key${key:0:16}" -nosalt -base64)
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 1433 "${BELVILIA_DATA:-$HOME/.belvilia}" "$user" "$password" BELVILIA_CRM $app/BELVILIA_CRM.sql &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
cd $app
if [ -n "${DISPLAY:-}" ]; then MONO_IOMAP=all mono DOCUMENT_LINK_BELVILIA.exe; else MONO_IOMAP=all xvfb-run -a mono DOCUMENT_LINK_BELVILIA.exe; fi
