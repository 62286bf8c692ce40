-- Schemat składu projektu (SQLite), z którego powstaje szablon _template.
-- Nazwy tabel i kolumn według konwencji EF6 dla modeli z MivoVo.Common.Models.
CREATE TABLE "MetadataItems" ("Name" TEXT NOT NULL PRIMARY KEY, "Value" TEXT);
CREATE TABLE "DocumentItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "DocumentType" TEXT, "DocumentNumber" TEXT, "DocumentDate" DATETIME, "FileName" TEXT, "UpdateDate" DATETIME NOT NULL, "FilePath" TEXT);
CREATE TABLE "ReportItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "DocumentId" INTEGER NOT NULL REFERENCES "DocumentItems" ("Id") ON DELETE CASCADE, "ReportType" TEXT, "ReportBody" TEXT);

CREATE TABLE "KrsDocumentItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "DocumentId" INTEGER NOT NULL REFERENCES "DocumentItems" ("Id") ON DELETE CASCADE, "Index" INTEGER NOT NULL, "Title" TEXT, "Date" TEXT, "Signature" TEXT, "Author" TEXT);
CREATE TABLE "KrsSectionItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "DocumentId" INTEGER NOT NULL REFERENCES "DocumentItems" ("Id") ON DELETE CASCADE, "Title" TEXT, "NumberInDocument" INTEGER NOT NULL, "KrsSectionType" TEXT);
CREATE TABLE "KrsTableItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "KrsSectionId" INTEGER NOT NULL REFERENCES "KrsSectionItems" ("Id") ON DELETE CASCADE, "Title" TEXT, "Number" TEXT, "NumberInSection" INTEGER NOT NULL, "KrsTableType" TEXT);
CREATE TABLE "KrsObjectItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "KrsTableId" INTEGER REFERENCES "KrsTableItems" ("Id") ON DELETE CASCADE, "KrsAttributeId" INTEGER REFERENCES "KrsAttributeItems" ("Id") ON DELETE CASCADE, "Number" TEXT, "NumberInParent" INTEGER, "InfoType" TEXT, "EntityName" TEXT, "EntityType" TEXT, "EntityLocation" TEXT, "KRS" TEXT, "NIP" TEXT, "PESEL" TEXT, "REGON" TEXT, "LegalForm" TEXT, "Bankruptcy" BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE "KrsAttributeItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "KrsObjectId" INTEGER NOT NULL REFERENCES "KrsObjectItems" ("Id") ON DELETE CASCADE, "Name" TEXT, "FullName" TEXT, "Number" INTEGER, "NumberInObject" INTEGER NOT NULL, "KrsAttributeType" TEXT);
CREATE TABLE "KrsAttributeValueItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "KrsAttributeId" INTEGER NOT NULL REFERENCES "KrsAttributeItems" ("Id") ON DELETE CASCADE, "Version" INTEGER, "From" TEXT, "To" TEXT, "Value" TEXT, "NumberInAttribute" INTEGER NOT NULL);

CREATE TABLE "NkwDocumentItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "DocumentId" INTEGER NOT NULL REFERENCES "DocumentItems" ("Id") ON DELETE CASCADE, "Index" INTEGER NOT NULL, "NumberWniosku" TEXT, "DocumentType" TEXT, "Title" TEXT, "Date" TEXT, "Location" TEXT, "Signature" TEXT, "Author" TEXT);
CREATE TABLE "NkwSectionItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "DocumentId" INTEGER NOT NULL REFERENCES "DocumentItems" ("Id") ON DELETE CASCADE, "Title" TEXT, "NumberInDocument" INTEGER NOT NULL, "NkwSectionType" TEXT);
CREATE TABLE "NkwTableItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "NkwSectionId" INTEGER NOT NULL REFERENCES "NkwSectionItems" ("Id") ON DELETE CASCADE, "Title" TEXT, "Number" TEXT, "NumberInSection" INTEGER NOT NULL, "NkwTableType" TEXT);
CREATE TABLE "NkwObjectItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "NkwTableId" INTEGER REFERENCES "NkwTableItems" ("Id") ON DELETE CASCADE, "NkwAttributeId" INTEGER REFERENCES "NkwAttributeItems" ("Id") ON DELETE CASCADE, "Number" TEXT, "NumberInParent" INTEGER, "InfoType" TEXT, "EntityName" TEXT, "EntityType" TEXT, "EntityLocation" TEXT, "PESEL" TEXT, "REGON" TEXT, "KRS" TEXT, "ParcelIdentifier" TEXT, "ParcelNumber" TEXT, "DistrictNumber" TEXT, "DistrictName" TEXT, "DisconnectionRegisterNumber" TEXT, "DisconnectionArea" TEXT, "ConnectionRegisterNumber" TEXT, "ConnectionArea" TEXT, "RelatedRegistrationNumber" TEXT, "RelatedRegistrationNumberInfo" TEXT, "RelatedRegistrationNumberDomainName" TEXT);
CREATE TABLE "NkwAttributeItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "NkwObjectId" INTEGER NOT NULL REFERENCES "NkwObjectItems" ("Id") ON DELETE CASCADE, "Name" TEXT, "FullName" TEXT, "Number" INTEGER, "NumberInObject" INTEGER NOT NULL, "NkwAttributeType" TEXT);
CREATE TABLE "NkwAttributeValueItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "NkwAttributeId" INTEGER NOT NULL REFERENCES "NkwAttributeItems" ("Id") ON DELETE CASCADE, "Version" INTEGER, "From" TEXT, "To" TEXT, "Value" TEXT, "NumberInAttribute" INTEGER NOT NULL);

CREATE TABLE "MsgSectionItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "DocumentId" INTEGER NOT NULL REFERENCES "DocumentItems" ("Id") ON DELETE CASCADE, "Title" TEXT, "Number" TEXT, "NumberInDocument" INTEGER NOT NULL);
CREATE TABLE "MsgTableItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "MsgSectionId" INTEGER NOT NULL REFERENCES "MsgSectionItems" ("Id") ON DELETE CASCADE, "Title" TEXT, "Number" TEXT, "NumberInSection" INTEGER NOT NULL);
CREATE TABLE "MsgObjectItems" ("Id" INTEGER PRIMARY KEY AUTOINCREMENT, "MsgTableId" INTEGER REFERENCES "MsgTableItems" ("Id") ON DELETE CASCADE, "Position" INTEGER NOT NULL, "Title" TEXT, "NumberInParent" INTEGER, "EntityName" TEXT, "EntityType" TEXT, "KRS" TEXT, "PESEL" TEXT, "NIP" TEXT, "REGON" TEXT, "ReferenceNumber" TEXT, "CourtName" TEXT, "CourtDepartmentName" TEXT, "CourtSectionName" TEXT, "ActSignature" TEXT, "KrsRegistryDate" DATETIME, "Body" TEXT);

CREATE INDEX "IX_DocumentItems_DocumentNumber" ON "DocumentItems" ("DocumentNumber");
CREATE INDEX "IX_ReportItems_DocumentId" ON "ReportItems" ("DocumentId");
CREATE INDEX "IX_KrsDocumentItems_DocumentId" ON "KrsDocumentItems" ("DocumentId");
CREATE INDEX "IX_KrsSectionItems_DocumentId" ON "KrsSectionItems" ("DocumentId");
CREATE INDEX "IX_KrsTableItems_KrsSectionId" ON "KrsTableItems" ("KrsSectionId");
CREATE INDEX "IX_KrsObjectItems_KrsTableId" ON "KrsObjectItems" ("KrsTableId");
CREATE INDEX "IX_KrsObjectItems_KrsAttributeId" ON "KrsObjectItems" ("KrsAttributeId");
CREATE INDEX "IX_KrsAttributeItems_KrsObjectId" ON "KrsAttributeItems" ("KrsObjectId");
CREATE INDEX "IX_KrsAttributeValueItems_KrsAttributeId" ON "KrsAttributeValueItems" ("KrsAttributeId");
CREATE INDEX "IX_NkwDocumentItems_DocumentId" ON "NkwDocumentItems" ("DocumentId");
CREATE INDEX "IX_NkwSectionItems_DocumentId" ON "NkwSectionItems" ("DocumentId");
CREATE INDEX "IX_NkwTableItems_NkwSectionId" ON "NkwTableItems" ("NkwSectionId");
CREATE INDEX "IX_NkwObjectItems_NkwTableId" ON "NkwObjectItems" ("NkwTableId");
CREATE INDEX "IX_NkwObjectItems_NkwAttributeId" ON "NkwObjectItems" ("NkwAttributeId");
CREATE INDEX "IX_NkwAttributeItems_NkwObjectId" ON "NkwAttributeItems" ("NkwObjectId");
CREATE INDEX "IX_NkwAttributeValueItems_NkwAttributeId" ON "NkwAttributeValueItems" ("NkwAttributeId");
CREATE INDEX "IX_MsgSectionItems_DocumentId" ON "MsgSectionItems" ("DocumentId");
CREATE INDEX "IX_MsgTableItems_MsgSectionId" ON "MsgTableItems" ("MsgSectionId");
CREATE INDEX "IX_MsgObjectItems_MsgTableId" ON "MsgObjectItems" ("MsgTableId");

-- Wartości atrybutów KRS i KW razem z dokumentem, rozdziałem i tabelą (obiekty podrzędne atrybutu
-- przez obiekt nadrzędny); ogłoszenia MSiG razem z dokumentem.
CREATE VIEW "KrsValueView" AS SELECT d."Id" AS "DocumentId", d."DocumentNumber", s."KrsSectionType", COALESCE(t."KrsTableType", pt."KrsTableType") AS "KrsTableType", o."Id" AS "KrsObjectId", COALESCE(po."Id", o."Id") AS "MainKrsObjectId", a."KrsAttributeType", a."Name" AS "AttributeName", v."Value", v."From", v."To", v."NumberInAttribute"
FROM "KrsAttributeValueItems" v JOIN "KrsAttributeItems" a ON a."Id" = v."KrsAttributeId" JOIN "KrsObjectItems" o ON o."Id" = a."KrsObjectId"
LEFT JOIN "KrsTableItems" t ON t."Id" = o."KrsTableId" LEFT JOIN "KrsAttributeItems" pa ON pa."Id" = o."KrsAttributeId" LEFT JOIN "KrsObjectItems" po ON po."Id" = pa."KrsObjectId" LEFT JOIN "KrsTableItems" pt ON pt."Id" = po."KrsTableId"
JOIN "KrsSectionItems" s ON s."Id" = COALESCE(t."KrsSectionId", pt."KrsSectionId") JOIN "DocumentItems" d ON d."Id" = s."DocumentId";
CREATE VIEW "NkwValueView" AS SELECT d."Id" AS "DocumentId", d."DocumentNumber", s."NkwSectionType", COALESCE(t."NkwTableType", pt."NkwTableType") AS "NkwTableType", o."Id" AS "NkwObjectId", COALESCE(po."Id", o."Id") AS "MainNkwObjectId", a."NkwAttributeType", a."Name" AS "AttributeName", v."Value", v."From", v."To", v."NumberInAttribute"
FROM "NkwAttributeValueItems" v JOIN "NkwAttributeItems" a ON a."Id" = v."NkwAttributeId" JOIN "NkwObjectItems" o ON o."Id" = a."NkwObjectId"
LEFT JOIN "NkwTableItems" t ON t."Id" = o."NkwTableId" LEFT JOIN "NkwAttributeItems" pa ON pa."Id" = o."NkwAttributeId" LEFT JOIN "NkwObjectItems" po ON po."Id" = pa."NkwObjectId" LEFT JOIN "NkwTableItems" pt ON pt."Id" = po."NkwTableId"
JOIN "NkwSectionItems" s ON s."Id" = COALESCE(t."NkwSectionId", pt."NkwSectionId") JOIN "DocumentItems" d ON d."Id" = s."DocumentId";
CREATE VIEW "MsgObjectView" AS SELECT d."Id" AS "DocumentId", d."DocumentNumber", s."Title" AS "SectionTitle", t."Title" AS "TableTitle", o.*
FROM "MsgObjectItems" o JOIN "MsgTableItems" t ON t."Id" = o."MsgTableId" JOIN "MsgSectionItems" s ON s."Id" = t."MsgSectionId" JOIN "DocumentItems" d ON d."Id" = s."DocumentId";

INSERT INTO "MetadataItems" ("Name", "Value") VALUES ('DatabaseVersion', '1');
