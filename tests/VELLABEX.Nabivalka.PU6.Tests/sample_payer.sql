-- Страхователь тестов: реквизиты, принятый перечень, перечисления, средняя зарплата, застрахованные лица.
-- Выполняется после pu6_install.sql (TestDatabase); в программе эти данные приходят с пакетом данных страхователя.

INSERT INTO tblPayer (payerId, unp, cShortName, fsznRegDate, cRegDate, doNotCheckRegAndLiqDates, liqSolutionDate, cPayerStateCode) VALUES
    (100123, 190123456, 'ОАО "Белгидрострой"', '1998-03-12 00:00:00', '1998-02-20 00:00:00', 0, NULL, 1);

INSERT INTO tblPayerStatusHist (id, payerId, vellabexOrgStatusId, beginDate, endDate) VALUES
    (1, 100123, 2, '1998-03-12 00:00:00', '2009-12-31 00:00:00'),
    (2, 100123, 1, '2010-01-01 00:00:00', NULL);

INSERT INTO tblVELLABEXReport (ppsReportId, payerId, ppsReportFormDate, fileNum, ppsPayerReportFileId, reportType, xmlVersion,
        payerDocNum, startDate, ppsReportNum, isClosed, payerDocTypeId, payerDocDate, ppsReportUnloadDate) VALUES
    (1, 100123, '2024-12-20 00:00:00', 1, 1, 'Перечень', '1.0', '145', '2025-01-01 00:00:00', 1, 0, 1, '2024-12-18 00:00:00', '2024-12-20 00:00:00');

INSERT INTO tblVELLABEXReply (ppsReplyId, ppsReportId, ppsStatus, payerId, formDate) VALUES
    (1, 1, 5, 100123, '2024-12-27 00:00:00');

INSERT INTO tblVELLABEXReportAddition (vellabexReportId, importDate) VALUES
    (1, '2025-01-10 00:00:00');

INSERT INTO tblVELLABEXReportRow (ppsReportRowId, orderNum, reason, okrbCode, payerSubDivision, specialMark, activityTypeCode, tariff,
        ppsProfessionId, professionId, professionDetailId, ppsReportId, ppsProfessionName, ppsReportNum, ppsReportRowNum, payerId,
        reasonId, subDivisionCode, subCode, specialMark2, workPlacesAmount, beginDate, endDate, rowType, cancelDate, parentId,
        deletedByRow, complexDoctorCode, isProfessionByUse, deletedByReportNum, payerSubdivisionId, isOKRBProfession,
        certificationOrderDate, certificationOrderNum) VALUES
    (1, 1, 'Карта аттестации рабочего места по условиям труда № 12', 19756, 'Механический цех', 'С2/1/10/-/1/-/-', 'СПИСОК2', 6.0,
        101, NULL, NULL, 1, 'Электрогазосварщик, занятый на резке и ручной сварке', 1, 1, 100123,
        1, '01', 1, NULL, 4, '2025-01-01 00:00:00', '2029-12-31 00:00:00', 'INSERT', NULL, NULL,
        NULL, NULL, 0, NULL, NULL, 0, '2024-11-15 00:00:00', '212'),
    (2, 2, 'Карта аттестации рабочего места по условиям труда № 15', 11621, 'Участок подводно-технических работ', '2.9/1/1/-/-/-/-', 'ВОДОЛАЗ', 12.0,
        102, NULL, NULL, 1, 'Водолаз, занятый на подводных работах', 1, 2, 100123,
        1, '02', 1, NULL, 2, '2025-01-01 00:00:00', '2029-12-31 00:00:00', 'INSERT', NULL, NULL,
        NULL, NULL, 0, NULL, NULL, 0, '2024-11-15 00:00:00', '212'),
    (3, 3, 'Карта аттестации рабочего места по условиям труда № 21', 24038, 'Здравпункт', '2.1/1/1/-/2/-/-', 'СПИСОК2', 6.0,
        103, NULL, 2, 1, 'Медицинская сестра отделения анестезиологии и реанимации', 1, 3, 100123,
        1, '03', 1, NULL, 1, '2025-01-01 00:00:00', '2029-12-31 00:00:00', 'INSERT', NULL, NULL,
        NULL, NULL, 0, NULL, NULL, 0, '2024-11-15 00:00:00', '212'),
    (4, 4, 'Карта аттестации рабочего места по условиям труда № 22', 20463, 'Здравпункт', '2.1/1/1/-/2/-/-', 'СПИСОК2', 6.0,
        104, NULL, NULL, 1, 'Врач-специалист отделения анестезиологии и реанимации', 1, 4, 100123,
        1, '03', 1, NULL, 1, '2025-01-01 00:00:00', '2029-12-31 00:00:00', 'INSERT', NULL, NULL,
        NULL, 1, 0, NULL, NULL, 0, '2024-11-15 00:00:00', '212'),
    (5, 5, 'Карта аттестации рабочего места по условиям труда № 30', 13590, 'Геологоразведочная партия', 'С1/1/1/2/-/-/-', 'СПИСОК1', 9.0,
        NULL, 201, NULL, 1, NULL, 1, 5, 100123,
        1, '04', 0, NULL, 3, '2025-01-01 00:00:00', '2029-12-31 00:00:00', 'INSERT', NULL, NULL,
        NULL, NULL, 0, NULL, NULL, 1, '2024-11-15 00:00:00', '212'),
    (6, 6, 'Карта аттестации рабочего места по условиям труда № 31', 17531, 'Геологоразведочная партия', 'С2/2/1/-/3/-/-', 'ПОЛЕФАКТ', 3.0,
        105, NULL, NULL, 1, 'Рабочий на полевых геологоразведочных работах', 1, 6, 100123,
        1, '04', 1, NULL, 6, '2025-01-01 00:00:00', '2029-12-31 00:00:00', 'INSERT', NULL, NULL,
        NULL, NULL, 1, NULL, NULL, 0, '2024-11-15 00:00:00', '212');

INSERT INTO tblASURPaid (id, year, quarter, payedYear, month1, month2, month3, editDate) VALUES
    (1, 2025, 1, 14652.55, 4850.00, 4912.40, 4890.15, '2025-04-10 00:00:00'),
    (2, 2025, 2, 29740.70, 4975.30, 5010.00, 5102.85, '2025-07-10 00:00:00'),
    (3, 2025, 3, 45114.50, 5120.00, 5098.60, 5155.20, '2025-10-10 00:00:00'),
    (4, 2025, 4, 60960.35, 5210.75, 5240.00, 5395.10, '2026-01-12 00:00:00'),
    (5, 2026, 1, 15914.15, 5305.00, 5318.45, 5290.70, '2026-04-10 00:00:00'),
    (6, 2026, 2, 32262.50, 5402.10, 5436.00, 5510.25, '2026-07-10 00:00:00'),
    (7, 2026, 3, 48844.60, 5520.00, 5498.30, 5563.80, '2026-10-12 00:00:00'),
    (8, 2026, 4, 65887.95, 5604.40, 5650.00, 5788.95, '2026-12-10 00:00:00');

INSERT INTO tblAverageSalary (year, month, value) VALUES
    (2025, 1, 2291.70), (2025, 2, 2310.40), (2025, 3, 2402.90), (2025, 4, 2437.10),
    (2025, 5, 2465.30), (2025, 6, 2541.80), (2025, 7, 2552.60), (2025, 8, 2530.20),
    (2025, 9, 2541.00), (2025, 10, 2566.40), (2025, 11, 2581.90), (2025, 12, 2864.50),
    (2026, 1, 2598.30), (2026, 2, 2615.80), (2026, 3, 2710.20), (2026, 4, 2746.60),
    (2026, 5, 2772.10), (2026, 6, 2855.40), (2026, 7, 2868.90), (2026, 8, 2843.70),
    (2026, 9, 2857.20), (2026, 10, 2884.60), (2026, 11, 2901.30), (2026, 12, 3215.40);

INSERT INTO tblPU6Person (personId, ensuranceNum, lName, fName, mName) VALUES
    (1, '3150885A001PB1', 'КОВАЛЁВ', 'ДМИТРИЙ', 'СЕРГЕЕВИЧ'),
    (2, '4230790M014PB4', 'ЖУКОВСКАЯ', 'ОЛЬГА', 'ПЕТРОВНА'),
    (3, '3041178C007PB7', 'ЛУКАШЕВИЧ', 'АНДРЕЙ', 'НИКОЛАЕВИЧ');
