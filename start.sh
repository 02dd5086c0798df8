#!/usr/bin/env bash
# Starts KomunikacjaZEDI on mono with its stand-ins: SQL Server on 127.0.0.1,$SQL_PORT (company database "Firma"
# made from stubs/SqlServer/host.sql on the first run) and FTP on 127.0.0.1:$FTP_PORT (user edi, password edi).
# On the first start the program asks for the database: server 127.0.0.1,14330, user sa (any password), database Firma.
# Script paths given as arguments (the ERP's own rows) run after host.sql when the company database is made.
set -euo pipefail
ERP_DATA=(); for f in "$@"; do ERP_DATA+=("$(realpath "$f")"); done
cd "$(dirname "$0")"
export MONO_IOMAP=all LANG=pl_PL.UTF-8
SQL_PORT=${SQL_PORT:-14330}
FTP_PORT=${FTP_PORT:-2121}
DATA=${KZEDI_DATA:-${XDG_DATA_HOME:-$HOME/.local/share}/KomunikacjaZEDI}
dotnet build KomunikacjaZEDI/KomunikacjaZEDI.csproj -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q
mkdir -p "$DATA/sql" "$DATA/ftp/zamowienia" "$DATA/ftp/faktury"

mono stubs/SqlServer/bin/Debug/SqlServerStandIn.exe "$SQL_PORT" "$DATA/sql" $$ --create Firma stubs/SqlServer/host.sql "${ERP_DATA[@]}" &
SQL_PID=$!
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$FTP_PORT" -u edi -P edi -d "$DATA/ftp" -w >"$DATA/ftp.log" 2>&1 &
FTP_PID=$!
trap 'kill $SQL_PID $FTP_PID 2>/dev/null || true' EXIT
for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/"$SQL_PORT") 2>/dev/null && break; sleep 0.1; done

EXE=KomunikacjaZEDI/bin/Debug/KomunikacjaZEDI.exe
if [ -z "${DISPLAY:-}" ]; then xvfb-run -a mono "$EXE"; else mono "$EXE"; fi
