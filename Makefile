export MONO_IOMAP = all
export MONO_EVENTLOG_TYPE = local:$(CURDIR)/bin/eventlog
CS = mcs -sdk:4.8

all: bin/Pos.exe bin/Common.dll bin/VfpDitron.dll bin/SpecificDrivers.dll

bin/Pos.exe: src/TPVLauncher/Installer/Pos.cs
	mkdir -p bin
	$(CS) -target:winexe -r:System.Windows.Forms.dll -out:$@ $<

bin/%.dll: stubs/Installer.cs
	mkdir -p bin
	$(CS) -target:library -out:$@ $<

run: all
	mono bin/Pos.exe $(ARGS)

test: all
	bash tests/run.sh

.PHONY: all run test
