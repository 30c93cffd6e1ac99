# 用Debian的Mono(mcs)编译各部分,每部分一个程序集,并生成可运行的站点
SITE ?= out/site
BIN = out/bin
MCS = mcs -nologo -target:library
WEB = -r:System.Web.dll -r:System.Data.dll -r:System.Configuration.dll -r:System.Xml.dll
PORT ?= 8080
FCGIPORT ?= 9000

.PHONY: build site start test clean

build: $(BIN)/IxvaVia.Modules.Video.dll

$(BIN)/Jalronia.Common.dll: $(wildcard Jalronia.Common/*.cs)
	mkdir -p $(BIN)
	$(MCS) $(WEB) -out:$@ $^

$(BIN)/Jalronia.DataOper.dll: $(wildcard Jalronia.DataOper/*.cs Jalronia.DataOper/UI/*.cs) $(BIN)/Jalronia.Common.dll
	$(MCS) $(WEB) -r:Mono.Data.Sqlite.dll -out:$@ $(filter %.cs,$^) -r:$(BIN)/Jalronia.Common.dll

$(BIN)/IxvaVia.DataObject.dll: $(wildcard IxvaVia.DataObject/*.cs) $(BIN)/Jalronia.DataOper.dll
	$(MCS) $(WEB) -out:$@ $(filter %.cs,$^) -r:$(BIN)/Jalronia.Common.dll -r:$(BIN)/Jalronia.DataOper.dll

$(BIN)/IxvaVia.API.dll: $(wildcard IxvaVia.API/*.cs) $(BIN)/IxvaVia.DataObject.dll
	$(MCS) $(WEB) -r:System.Web.Extensions.dll -out:$@ $(filter %.cs,$^) -r:$(BIN)/Jalronia.Common.dll -r:$(BIN)/Jalronia.DataOper.dll -r:$(BIN)/IxvaVia.DataObject.dll

$(BIN)/IxvaVia.Modules.Video.dll: $(shell find IxvaVia.Modules.Video -name '*.cs') $(BIN)/IxvaVia.API.dll
	$(MCS) $(WEB) -out:$@ $(filter %.cs,$^) -r:$(BIN)/Jalronia.Common.dll -r:$(BIN)/Jalronia.DataOper.dll -r:$(BIN)/IxvaVia.DataObject.dll -r:$(BIN)/IxvaVia.API.dll

# 站点:www下的文件、模块的页面、bin,没有数据库时用schema.sql新建
site: build
	mkdir -p $(SITE)/bin $(SITE)/modules/video $(SITE)/App_Data
	cp -r www/. $(SITE)/
	cd IxvaVia.Modules.Video && find . -name '*.as?x' -exec cp --parents {} ../$(SITE)/modules/video/ \;
	cp $(BIN)/*.dll $(SITE)/bin/
	[ -f $(SITE)/App_Data/ixvavia.db ] || sqlite3 $(SITE)/App_Data/ixvavia.db < schema.sql

# 在http://127.0.0.1:$(PORT)/启动站点,Ctrl-C停止
start: site
	./host.sh $(SITE) $(PORT) $(FCGIPORT)

test:
	rm -rf out/testsite
	$(MAKE) site SITE=out/testsite
	./tests/run.sh out/testsite 8090 9010

clean:
	rm -rf out
