@echo off
rem Unregisters the printing service with the framework's InstallUtil.
cd /d "%~dp0"
"%WINDIR%\Microsoft.NET\Framework\v4.0.30319\InstallUtil.exe" /u "%~dp0ThermalPrintingService.exe"
