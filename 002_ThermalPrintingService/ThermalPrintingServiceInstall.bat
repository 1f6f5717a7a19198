@echo off
rem Registers the printing service with the framework's InstallUtil (its ProjectInstaller removes an
rem old copy, installs the service and starts it), then runs the configuration tool.
cd /d "%~dp0"
"%WINDIR%\Microsoft.NET\Framework\v4.0.30319\InstallUtil.exe" "%~dp0ThermalPrintingService.exe"
"%~dp0ServiceConfigurations.exe" %1
