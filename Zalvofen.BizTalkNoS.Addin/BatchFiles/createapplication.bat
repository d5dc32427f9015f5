@echo off
rem Deploy with Bindings, first step: %1 is the integration server's BTSTask.exe, %2 the application to create.
%1 AddApp /ApplicationName:%2
pause
