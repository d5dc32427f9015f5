@echo off
rem Build Project: the add-in copies this file into the selected project's folder and runs it there; it builds the project
rem with the MSBuild of the Visual Studio that starts it (VSAPPIDDIR is that Visual Studio's Common7\IDE folder), else the one on the PATH.
set MSBUILD=MSBuild.exe
if exist "%VSAPPIDDIR%..\..\MSBuild\Current\Bin\MSBuild.exe" set MSBUILD="%VSAPPIDDIR%..\..\MSBuild\Current\Bin\MSBuild.exe"
for %%p in (*.*proj) do %MSBUILD% "%%p" /nologo
pause
