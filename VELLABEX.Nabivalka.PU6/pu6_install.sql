-- Схема и начальные данные базы pu6_install.sqlite3 (при первом запуске становится pu6.sqlite3).
--
-- Код обращается к одним и тем же данным под двумя написаниями: PPS и VELLABEX.
-- * Справочники пишутся обновлением под именами TBLPPS* (колонки ppsX), читаются под именами
--   tblVELLABEX*: это представления, которые показывают колонки ppsX, читаемые кодом как vellabexX,
--   ещё и под этим именем.
-- * Перечень, ответы на него и формы ПУ-6 пишутся и читаются под обоими написаниями колонок:
--   таблица держит обе колонки (ppsX и vellabexX), триггер после вставки заполняет пустую из
--   парной. Имена TBLPPS* для них - представления "SELECT *" с триггером на удаление (их очищает
--   перенос данных при обновлении).

BEGIN TRANSACTION;

-- Параметры программы (ровно одна строка)
CREATE TABLE tblPU6Param (
    softwareVersion     TEXT,
    dictionariesVersion INTEGER,
    chiefFIO            TEXT,
    phone               TEXT,
    defaultYear         INTEGER,
    defaultQuarter      INTEGER,
    defaultPU6Type      TEXT
);

-- Страхователь
CREATE TABLE tblPayer (
    payerId                  INTEGER PRIMARY KEY,
    unp                      INTEGER,
    cShortName               TEXT,
    fsznRegDate              DATETIME,
    cRegDate                 DATETIME,
    doNotCheckRegAndLiqDates INTEGER,
    liqSolutionDate          DATETIME,
    cPayerStateCode          INTEGER
);

-- Данные о перечислениях за квартал
CREATE TABLE tblASURPaid (
    id        INTEGER PRIMARY KEY,
    year      INTEGER,
    quarter   INTEGER,
    payedYear NUMERIC,
    month1    NUMERIC,
    month2    NUMERIC,
    month3    NUMERIC,
    editDate  DATETIME
);

-- Средняя заработная плата по месяцам
CREATE TABLE tblAverageSalary (
    year  INTEGER,
    month INTEGER,
    value NUMERIC
);

-- Пачки форм ПУ-6
CREATE TABLE tblPU6Pack (
    pu6PackId       INTEGER PRIMARY KEY,
    packNum         INTEGER,
    payerId         INTEGER,
    unn             TEXT,
    payerName       TEXT,
    pu6Type         TEXT,
    year            INTEGER,
    quarter         INTEGER,
    paymentSum      NUMERIC,
    contributionSum NUMERIC,
    contribution    NUMERIC,
    pu6Count        INTEGER,
    isECP           INTEGER,
    portalQueryId   INTEGER,
    impDate         DATETIME,
    creationDate    DATETIME,
    payedYear       NUMERIC,
    asurPaidMonth1  NUMERIC,
    asurPaidMonth2  NUMERIC,
    asurPaidMonth3  NUMERIC
);

-- Формы ПУ-6
CREATE TABLE tblPU6 (
    pu6Id                INTEGER PRIMARY KEY,
    pu6PackId            INTEGER,
    pupId                INTEGER,
    pu6Type              TEXT,
    payerId              INTEGER,
    ensuranceNum         TEXT,
    lName                TEXT,
    fName                TEXT,
    mName                TEXT,
    year                 INTEGER,
    quarter              INTEGER,
    tariff               NUMERIC,
    paymentSum           NUMERIC,
    contributionSum      NUMERIC,
    contribution         NUMERIC,
    activityPeriodCount  INTEGER,
    contributionCount    INTEGER,
    fillDate             DATETIME,
    phone                TEXT,
    activityTypeCode     TEXT,
    ppsProfessionId      INTEGER,
    vellabexProfessionId INTEGER,
    professionId         INTEGER,
    professionDetailId   INTEGER,
    complexDoctorCode    INTEGER,
    impDate              DATETIME,
    isCancel             INTEGER,
    dop                  DATETIME,
    specialMark1         TEXT,
    specialMark2         TEXT,
    professionCode       INTEGER,
    professionSubCode    INTEGER,
    isOKRB               INTEGER DEFAULT 0
);

CREATE TRIGGER tblPU6_professionId_insert AFTER INSERT ON tblPU6
BEGIN
    UPDATE tblPU6 SET
        ppsProfessionId      = ifnull(NEW.ppsProfessionId, NEW.vellabexProfessionId),
        vellabexProfessionId = ifnull(NEW.ppsProfessionId, NEW.vellabexProfessionId)
    WHERE rowid = NEW.rowid;
END;

CREATE TRIGGER tblPU6_professionId_update AFTER UPDATE OF ppsProfessionId ON tblPU6
BEGIN
    UPDATE tblPU6 SET vellabexProfessionId = NEW.ppsProfessionId WHERE rowid = NEW.rowid;
END;

-- Периоды работы формы ПУ-6 (EXTRA1/EXTRA2 читаются как строки)
CREATE TABLE tblPU6ActivityPeriod (
    pu6AId               INTEGER PRIMARY KEY,
    pu6Id                INTEGER,
    pupId                INTEGER,
    payerId              INTEGER,
    deteFrom             DATETIME,
    dateTo               DATETIME,
    activityTypeCode     TEXT,
    professionCodeText   TEXT,
    professionCode       INTEGER,
    professionSubCode    INTEGER,
    professionDetailCode INTEGER,
    complexDoctorCode    INTEGER,
    isOKRB               INTEGER DEFAULT 0,
    specialMark1         TEXT,
    specialMark2         TEXT,
    extra1               TEXT,
    extra2               TEXT,
    ppsProfessionId      INTEGER,
    professionId         INTEGER,
    professionDetailId   INTEGER,
    isCancel             INTEGER
);

-- Начисления формы ПУ-6 по месяцам
CREATE TABLE tblPU6Contribution (
    pu6CId          INTEGER PRIMARY KEY,
    pu6Id           INTEGER,
    pupId           INTEGER,
    payerId         INTEGER,
    year            INTEGER,
    month           INTEGER,
    paymentSum      NUMERIC,
    contributionSum NUMERIC,
    tariff          NUMERIC
);

-- Журнал застрахованных лиц
CREATE TABLE tblPU6Person (
    personId     INTEGER PRIMARY KEY,
    ensuranceNum TEXT,
    lName        TEXT,
    fName        TEXT,
    mName        TEXT
);

-- Перечень рабочих мест с особыми условиями труда
CREATE TABLE tblVELLABEXReport (
    ppsReportId          INTEGER,
    vellabexReportId     INTEGER,
    payerId              INTEGER,
    ppsReportFormDate    DATETIME,
    fileNum              INTEGER,
    ppsPayerReportFileId INTEGER,
    reportType           TEXT,
    xmlVersion           TEXT,
    payerDocNum          TEXT,
    startDate            DATETIME,
    ppsReportNum         INTEGER,
    isClosed             INTEGER,
    payerDocTypeId       INTEGER,
    payerDocDate         DATETIME,
    ppsReportUnloadDate  DATETIME
);

CREATE TRIGGER tblVELLABEXReport_insert AFTER INSERT ON tblVELLABEXReport
BEGIN
    UPDATE tblVELLABEXReport SET
        ppsReportId      = ifnull(NEW.ppsReportId, NEW.vellabexReportId),
        vellabexReportId = ifnull(NEW.vellabexReportId, NEW.ppsReportId)
    WHERE rowid = NEW.rowid;
END;

-- Строки перечня
CREATE TABLE tblVELLABEXReportRow (
    ppsReportRowId         INTEGER,
    vellabexReportRowId    INTEGER,
    orderNum               INTEGER,
    reason                 TEXT,
    okrbCode               INTEGER,
    payerSubDivision       TEXT,
    specialMark            TEXT,
    activityTypeCode       TEXT,
    tariff                 NUMERIC,
    ppsProfessionId        INTEGER,
    vellabexProfessionId   INTEGER,
    professionId           INTEGER,
    professionDetailId     INTEGER,
    ppsReportId            INTEGER,
    vellabexReportId       INTEGER,
    ppsProfessionName      TEXT,
    vellabexProfessionName TEXT,
    ppsReportNum           INTEGER,
    ppsReportRowNum        INTEGER,
    payerId                INTEGER,
    reasonId               INTEGER,
    subDivisionCode        TEXT,
    subCode                INTEGER,
    specialMark2           TEXT,
    workPlacesAmount       INTEGER,
    beginDate              DATETIME,
    endDate                DATETIME,
    rowType                TEXT,
    cancelDate             DATETIME,
    parentId               INTEGER,
    deletedByRow           INTEGER,
    complexDoctorCode      INTEGER,
    isProfessionByUse      INTEGER,
    deletedByReportNum     INTEGER,
    payerSubdivisionId     INTEGER,
    isOKRBProfession       INTEGER DEFAULT 0,
    certificationOrderDate DATETIME,
    certificationOrderNum  TEXT
);

CREATE TRIGGER tblVELLABEXReportRow_insert AFTER INSERT ON tblVELLABEXReportRow
BEGIN
    UPDATE tblVELLABEXReportRow SET
        ppsReportRowId         = ifnull(NEW.ppsReportRowId, NEW.vellabexReportRowId),
        vellabexReportRowId    = ifnull(NEW.vellabexReportRowId, NEW.ppsReportRowId),
        ppsProfessionId        = ifnull(NEW.ppsProfessionId, NEW.vellabexProfessionId),
        vellabexProfessionId   = ifnull(NEW.vellabexProfessionId, NEW.ppsProfessionId),
        ppsReportId            = ifnull(NEW.ppsReportId, NEW.vellabexReportId),
        vellabexReportId       = ifnull(NEW.vellabexReportId, NEW.ppsReportId),
        ppsProfessionName      = ifnull(NEW.ppsProfessionName, NEW.vellabexProfessionName),
        vellabexProfessionName = ifnull(NEW.vellabexProfessionName, NEW.ppsProfessionName)
    WHERE rowid = NEW.rowid;
END;

-- Ответы на перечень (5 - принят)
CREATE TABLE tblVELLABEXReply (
    ppsReplyId       INTEGER,
    vellabexReplyId  INTEGER,
    ppsReportId      INTEGER,
    vellabexReportId INTEGER,
    ppsStatus        INTEGER,
    vellabexStatus   INTEGER,
    payerId          INTEGER,
    formDate         DATETIME
);

CREATE TRIGGER tblVELLABEXReply_insert AFTER INSERT ON tblVELLABEXReply
BEGIN
    UPDATE tblVELLABEXReply SET
        ppsReplyId       = ifnull(NEW.ppsReplyId, NEW.vellabexReplyId),
        vellabexReplyId  = ifnull(NEW.vellabexReplyId, NEW.ppsReplyId),
        ppsReportId      = ifnull(NEW.ppsReportId, NEW.vellabexReportId),
        vellabexReportId = ifnull(NEW.vellabexReportId, NEW.ppsReportId),
        ppsStatus        = ifnull(NEW.ppsStatus, NEW.vellabexStatus),
        vellabexStatus   = ifnull(NEW.vellabexStatus, NEW.ppsStatus)
    WHERE rowid = NEW.rowid;
END;

-- Сообщения ответа по строкам перечня
CREATE TABLE tblVELLABEXReplyMessage (
    ppsReplyId INTEGER,
    ppsRowId   INTEGER,
    message    TEXT
);

-- Даты загрузки перечней
CREATE TABLE tblVELLABEXReportAddition (
    vellabexReportId INTEGER,
    importDate       DATETIME
);

CREATE VIEW tblPPSReport AS SELECT * FROM tblVELLABEXReport;
CREATE VIEW tblPPSReportRow AS SELECT * FROM tblVELLABEXReportRow;
CREATE VIEW tblPPSReply AS SELECT * FROM tblVELLABEXReply;
CREATE VIEW tblPPSReplyMessage AS SELECT * FROM tblVELLABEXReplyMessage;
CREATE VIEW tblPPSReportAddition AS SELECT * FROM tblVELLABEXReportAddition;

CREATE TRIGGER tblPPSReport_delete INSTEAD OF DELETE ON tblPPSReport
BEGIN
    DELETE FROM tblVELLABEXReport WHERE vellabexReportId IS OLD.vellabexReportId;
END;

CREATE TRIGGER tblPPSReportRow_delete INSTEAD OF DELETE ON tblPPSReportRow
BEGIN
    DELETE FROM tblVELLABEXReportRow WHERE vellabexReportRowId IS OLD.vellabexReportRowId;
END;

CREATE TRIGGER tblPPSReply_delete INSTEAD OF DELETE ON tblPPSReply
BEGIN
    DELETE FROM tblVELLABEXReply WHERE vellabexReplyId IS OLD.vellabexReplyId;
END;

CREATE TRIGGER tblPPSReplyMessage_delete INSTEAD OF DELETE ON tblPPSReplyMessage
BEGIN
    DELETE FROM tblVELLABEXReplyMessage
    WHERE ppsReplyId IS OLD.ppsReplyId AND ppsRowId IS OLD.ppsRowId AND message IS OLD.message;
END;

CREATE TRIGGER tblPPSReportAddition_delete INSTEAD OF DELETE ON tblPPSReportAddition
BEGIN
    DELETE FROM tblVELLABEXReportAddition
    WHERE vellabexReportId IS OLD.vellabexReportId AND importDate IS OLD.importDate;
END;

-- Справочник кодов видов деятельности
CREATE TABLE tblPPSActivityTypeCode (
    ppsActivityTypeCodeId        INTEGER PRIMARY KEY,
    ppsActivityTypeCodeShortName TEXT,
    ppsActivityTypeCodeFullName  TEXT
);

-- Тарифы взносов
CREATE TABLE tblTariff (
    tariffId INTEGER PRIMARY KEY,
    part1    NUMERIC
);

-- Тарифы кодов видов деятельности по периодам
CREATE TABLE tblPPSActivityTypeCode_Tariff (
    ppsActivityTypeCodeId INTEGER,
    tariffId              INTEGER,
    beginDate             DATETIME,
    endDate               DATETIME
);

-- Профессии (должности) для целей ППС
CREATE TABLE tblPPSProfession (
    professionId           INTEGER PRIMARY KEY,
    okrbCode               INTEGER,
    subCode                INTEGER,
    okrbName               TEXT,
    ppsName                TEXT,
    activityTypeCode_byUse INTEGER,
    beginDate              DATETIME,
    recExpireDate          DATETIME
);

-- Профессии (должности) по ОКРБ 006-2009
CREATE TABLE tblPPSProfessionOKRB (
    professionId  INTEGER PRIMARY KEY,
    okrbCode      INTEGER,
    subCode       INTEGER,
    okrbName      TEXT,
    isLeader      INTEGER,
    beginDate     DATETIME,
    recExpireDate DATETIME
);

-- Соответствие профессий ППС и ОКРБ 014-2017
CREATE TABLE tblPPSToOKRB2017 (
    professionId     INTEGER,
    okrb2017Code     TEXT,
    okrb2017Name     TEXT,
    beginDate        DATETIME,
    endDate          DATETIME,
    activityTypeCode TEXT
);

-- Производные должности (характер труда)
CREATE TABLE tblProfessionDetail (
    professionDetailId       INTEGER PRIMARY KEY,
    professionDetailCode     INTEGER,
    professionDetailTypeCode INTEGER,
    professionDetailName     TEXT,
    professionDetailType     TEXT
);

-- Обобщённый справочник врачей-специалистов
CREATE TABLE tblComplexDoctor (
    complexDoctorCode INTEGER PRIMARY KEY,
    doctorPost        TEXT,
    departmentName    TEXT
);

-- Особые показатели
CREATE TABLE tblPPSSpecialMark (
    specialMarkId      INTEGER PRIMARY KEY,
    specialMarkCode    TEXT,
    docNum             TEXT,
    sectionNum         TEXT,
    sectionName        TEXT,
    subsectionNum      TEXT,
    subsectionName     TEXT,
    paragraphNum       TEXT,
    paragraphName      TEXT,
    subparagraphNum    TEXT,
    subparagraphName   TEXT,
    positionNum        TEXT,
    positionName       TEXT,
    implementationDate DATETIME,
    exclusionDate      DATETIME,
    isOKRBSpecialMark  INTEGER DEFAULT 0,
    isLeader           INTEGER,
    resolution         TEXT,
    sortOrder          INTEGER
);

-- Связь профессий ППС с особыми показателями
CREATE TABLE tblVELLABEXProfession_SpecialMark (
    professionId  INTEGER,
    specialMarkId INTEGER,
    beginDate     DATETIME,
    recExpireDate DATETIME
);

-- Коды страхователей (вид, подвид, тип организации)
CREATE TABLE tblPPSOrgStatus (
    ppsOrgStatusId           INTEGER PRIMARY KEY,
    ppsOrgCode               TEXT,
    ppsOrgKindNum            INTEGER,
    ppsOrgKindName           TEXT,
    ppsOrgDepartmentKindNum  INTEGER,
    ppsOrgDepartmentKindName TEXT,
    ppsOrgSubKindNum         INTEGER,
    ppsOrgSubKindName        TEXT,
    ppsOrgTypeNum            INTEGER,
    ppsOrgTypeName           TEXT,
    beginDate                DATETIME,
    expireDate               DATETIME
);

-- Подтипы структурных подразделений
CREATE TABLE tblOrgSubType (
    orgSubTypeId   INTEGER PRIMARY KEY,
    orgSubTypeName TEXT
);

-- История кодов страхователя
CREATE TABLE tblPayerStatusHist (
    id                  INTEGER PRIMARY KEY,
    payerId             INTEGER,
    vellabexOrgStatusId INTEGER,
    beginDate           DATETIME,
    endDate             DATETIME
);

CREATE VIEW tblVELLABEXActivityTypeCode AS
    SELECT *,
        ppsActivityTypeCodeId        AS vellabexActivityTypeCodeId,
        ppsActivityTypeCodeShortName AS vellabexActivityTypeCodeShortName
    FROM tblPPSActivityTypeCode;

CREATE VIEW tblVELLABEXActivityTypeCode_Tariff AS
    SELECT *, ppsActivityTypeCodeId AS vellabexActivityTypeCodeId
    FROM tblPPSActivityTypeCode_Tariff;

CREATE VIEW tblVELLABEXProfession AS
    SELECT *, ppsName AS vellabexName
    FROM tblPPSProfession;

CREATE VIEW tblVELLABEXProfessionOKRB AS SELECT * FROM tblPPSProfessionOKRB;

CREATE TRIGGER tblVELLABEXProfessionOKRB_update INSTEAD OF UPDATE ON tblVELLABEXProfessionOKRB
BEGIN
    UPDATE tblPPSProfessionOKRB SET
        professionId  = NEW.professionId,
        okrbCode      = NEW.okrbCode,
        subCode       = NEW.subCode,
        okrbName      = NEW.okrbName,
        isLeader      = NEW.isLeader,
        beginDate     = NEW.beginDate,
        recExpireDate = NEW.recExpireDate
    WHERE professionId IS OLD.professionId;
END;

CREATE VIEW tblVELLABEXSpecialMark AS SELECT * FROM tblPPSSpecialMark;

CREATE VIEW tblVELLABEXOrgStatus AS
    SELECT *,
        ppsOrgStatusId AS vellabexOrgStatusId,
        ppsOrgCode     AS vellabexOrgCode,
        ppsOrgKindName AS vellabexOrgKindName
    FROM tblPPSOrgStatus;

-- Справочные данные

INSERT INTO tblPU6Param (softwareVersion, dictionariesVersion) VALUES ('4.0', 0);

INSERT INTO tblTariff (tariffId, part1) VALUES
    (1, 3.0),
    (2, 6.0),
    (3, 9.0),
    (4, 12.0);

INSERT INTO tblPPSActivityTypeCode (ppsActivityTypeCodeId, ppsActivityTypeCodeShortName, ppsActivityTypeCodeFullName) VALUES
    (1, 'СПИСОК1', 'Работы с особо вредными и особо тяжёлыми условиями труда (Список 1)'),
    (2, 'СПИСОК2', 'Работы с вредными и тяжёлыми условиями труда (Список 2)'),
    (3, 'ВОДОЛАЗ', 'Водолазные работы'),
    (4, 'ЛЕТСОСТ144', 'Работа в лётном составе гражданской авиации'),
    (5, 'ПОЛЕФАКТ', 'Полевые геологоразведочные работы (фактически отработанное время)');

INSERT INTO tblPPSActivityTypeCode_Tariff (ppsActivityTypeCodeId, tariffId, beginDate, endDate) VALUES
    (1, 3, '2009-01-01 00:00:00', NULL),
    (2, 1, '2009-01-01 00:00:00', '2019-12-31 00:00:00'),
    (2, 2, '2020-01-01 00:00:00', NULL),
    (3, 4, '2009-01-01 00:00:00', NULL),
    (4, 4, '2009-01-01 00:00:00', NULL),
    (5, 1, '2009-01-01 00:00:00', NULL);

INSERT INTO tblPPSProfession (professionId, okrbCode, subCode, okrbName, ppsName, activityTypeCode_byUse, beginDate, recExpireDate) VALUES
    (101, 19756, 1, 'Электрогазосварщик', 'Электрогазосварщик, занятый на резке и ручной сварке', NULL, '2009-01-01 00:00:00', NULL),
    (102, 11621, 1, 'Водолаз', 'Водолаз, занятый на подводных работах', NULL, '2009-01-01 00:00:00', NULL),
    (103, 24038, 1, 'Медицинская сестра', 'Медицинская сестра отделения анестезиологии и реанимации', NULL, '2009-01-01 00:00:00', NULL),
    (104, 20463, 1, 'Врач-специалист', 'Врач-специалист отделения анестезиологии и реанимации', NULL, '2009-01-01 00:00:00', NULL),
    (105, 17531, 1, 'Рабочий геологоразведочной партии', 'Рабочий на полевых геологоразведочных работах', 1, '2009-01-01 00:00:00', NULL);

INSERT INTO tblPPSProfessionOKRB (professionId, okrbCode, subCode, okrbName, isLeader, beginDate, recExpireDate) VALUES
    (201, 13590, 0, 'Машинист буровой установки', NULL, '2009-01-01 00:00:00', NULL),
    (202, 19756, 0, 'Электрогазосварщик', NULL, '2009-01-01 00:00:00', NULL),
    (203, 18511, 0, 'Слесарь по ремонту автомобилей', NULL, '2009-01-01 00:00:00', NULL),
    (204, 23796, 0, 'Мастер участка', 1, '2009-01-01 00:00:00', NULL),
    (205, 20336, 0, 'Бухгалтер', NULL, '2009-01-01 00:00:00', NULL);

INSERT INTO tblPPSToOKRB2017 (professionId, okrb2017Code, okrb2017Name, beginDate, endDate, activityTypeCode) VALUES
    (101, '7212-011', 'Электрогазосварщик', '2019-01-01 00:00:00', NULL, 'СПИСОК2'),
    (102, '7541-001', 'Водолаз', '2019-01-01 00:00:00', NULL, 'ВОДОЛАЗ'),
    (103, '3221-003', 'Медицинская сестра', '2019-01-01 00:00:00', NULL, 'СПИСОК2'),
    (105, '9311-004', 'Рабочий геологоразведочной партии', '2019-01-01 00:00:00', NULL, 'ПОЛЕФАКТ');

INSERT INTO tblProfessionDetail (professionDetailId, professionDetailCode, professionDetailTypeCode, professionDetailName, professionDetailType) VALUES
    (1, 1, 1, 'бригадир', 'Профессия рабочего'),
    (2, 1, 2, 'старший', 'Должность служащего'),
    (3, 2, 2, 'ведущий', 'Должность служащего'),
    (4, 3, 2, 'главный', 'Должность служащего');

INSERT INTO tblComplexDoctor (complexDoctorCode, doctorPost, departmentName) VALUES
    (1, 'Врач-анестезиолог-реаниматолог', 'Отделение анестезиологии и реанимации');

INSERT INTO tblPPSSpecialMark (specialMarkId, specialMarkCode, docNum, sectionNum, sectionName, subsectionNum, subsectionName,
        paragraphNum, paragraphName, subparagraphNum, subparagraphName, positionNum, positionName,
        implementationDate, exclusionDate, isOKRBSpecialMark, isLeader, resolution, sortOrder) VALUES
    (1, 'С1/1/1/2/-/-/-', 'Список 1', '1', 'Горные работы', '2', 'Геологоразведочные работы', NULL, NULL, NULL, NULL,
        '1', 'Машинисты буровых установок', '2009-01-01 00:00:00', NULL, 1, NULL,
        'Список 1 производств, работ, профессий, должностей и показателей с особо вредными и особо тяжёлыми условиями труда', 1),
    (2, 'С2/1/10/-/1/-/-', 'Список 2', '10', 'Металлообработка', NULL, NULL, '1', 'Сварочные работы', NULL, NULL,
        '1', 'Электрогазосварщики, занятые на резке и ручной сварке', '2009-01-01 00:00:00', NULL, 0, NULL,
        'Список 2 производств, работ, профессий, должностей и показателей с вредными и тяжёлыми условиями труда', 2),
    (3, '2.1/1/1/-/2/-/-', '2.1', '1', 'Учреждения здравоохранения', NULL, NULL, '2', 'Отделения анестезиологии и реанимации', NULL, NULL,
        '1', 'Врачи-специалисты и средний медицинский персонал', '2009-01-01 00:00:00', NULL, 0, NULL,
        'Перечень 2.1 должностей медицинских работников с особым характером труда', 3),
    (4, '2.9/1/1/-/-/-/-', '2.9', '1', 'Водолазные работы', NULL, NULL, NULL, NULL, NULL, NULL,
        '1', 'Водолазы', '2009-01-01 00:00:00', NULL, 0, NULL,
        'Перечень 2.9 работ под водой', 4),
    (5, 'С2/2/1/-/3/-/-', 'Список 2', '1', 'Геологоразведочные работы', NULL, NULL, '3', 'Полевые работы', NULL, NULL,
        '2', 'Рабочие на полевых геологоразведочных работах', '2009-01-01 00:00:00', NULL, 0, NULL,
        'Список 2 производств, работ, профессий, должностей и показателей с вредными и тяжёлыми условиями труда', 5);

INSERT INTO tblVELLABEXProfession_SpecialMark (professionId, specialMarkId, beginDate, recExpireDate) VALUES
    (101, 2, '2009-01-01 00:00:00', NULL),
    (102, 4, '2009-01-01 00:00:00', NULL),
    (103, 3, '2009-01-01 00:00:00', NULL),
    (104, 3, '2009-01-01 00:00:00', NULL),
    (105, 5, '2009-01-01 00:00:00', NULL);

INSERT INTO tblPPSOrgStatus (ppsOrgStatusId, ppsOrgCode, ppsOrgKindNum, ppsOrgKindName, ppsOrgDepartmentKindNum, ppsOrgDepartmentKindName,
        ppsOrgSubKindNum, ppsOrgSubKindName, ppsOrgTypeNum, ppsOrgTypeName, beginDate, expireDate) VALUES
    (1, '111', 1, 'Коммерческая организация', NULL, NULL, 1, 'Открытое акционерное общество', 1, 'Организация', '2009-01-01 00:00:00', NULL),
    (2, '121', 1, 'Коммерческая организация', NULL, NULL, 2, 'Унитарное предприятие', 1, 'Организация', '2009-01-01 00:00:00', NULL),
    (3, '211', 2, 'Некоммерческая организация', NULL, NULL, 1, 'Учреждение', 1, 'Организация', '2009-01-01 00:00:00', NULL),
    (4, '112', 1, 'Коммерческая организация', 1, 'Филиал', 1, 'Открытое акционерное общество', 2, 'Обособленное подразделение', '2009-01-01 00:00:00', NULL);

INSERT INTO tblOrgSubType (orgSubTypeId, orgSubTypeName) VALUES
    (1, 'Филиал'),
    (2, 'Представительство'),
    (3, 'Иное обособленное подразделение');

COMMIT;
