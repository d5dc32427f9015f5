@echo off
rem Deploy with Bindings, second step: %1 is the integration server's BTSTask.exe, %2 the bindings file, %3 the assembly's display name,
rem %4 the management database's server, %5 its name, %6 the assembly file, %7 the application. Adds the assembly to the application
rem (and the GAC), replacing the one added before, then imports the bindings file when there is one.
%1 AddResource /ApplicationName:%7 /Type:System.BizTalk:BizTalkAssembly /Overwrite /Source:%6 /Options:GacOnAdd /Server:%4 /Database:%5
if exist %2 %1 ImportBindings /Source:%2 /ApplicationName:%7 /Server:%4 /Database:%5
pause
