-- 专项计划及其明细、系统日志（审核通过的计划由谁创建）、报表
-- 专项计划流程同 05_annual.sql 开头：发起人提交（1）或撤销（0），评估人评估（IsEvaluate 为 1）后交审核人，审核人通过（2）或退回（3）

CREATE OR REPLACE TABLE DS_SpecialPlan (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Department VARCHAR(100) NOT NULL DEFAULT '',
  WorkItem TEXT,
  StartTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  MasterPeople VARCHAR(100) NOT NULL DEFAULT '',
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  EvaluatePeople VARCHAR(50) NOT NULL DEFAULT '',
  VerifyPeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanSendState INT NOT NULL DEFAULT 0,
  IsEvaluate INT NOT NULL DEFAULT 0,
  CheckNote TEXT,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  CreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_SpecialPlanDetail (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  SpecialPlanId INT NOT NULL DEFAULT 0,
  WorkItem TEXT,
  StartTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  MasterPeople VARCHAR(100) NOT NULL DEFAULT '',
  EvaluatePeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanSendState INT NOT NULL DEFAULT 0,
  IsEvaluate INT NOT NULL DEFAULT 0,
  CheckNote TEXT,
  IsDelete INT NOT NULL DEFAULT 0
);

-- 专项计划：增加；分解为明细
CREATE OR REPLACE PROCEDURE Insert_SpecialPlan(IN Department VARCHAR(100), IN WorkItem TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterPeople VARCHAR(100), IN Sponsor VARCHAR(50), IN EvaluatePeople VARCHAR(50), IN VerifyPeople VARCHAR(50))
  INSERT INTO DS_SpecialPlan (Department, WorkItem, StartTime, CompleteTime, MasterPeople, Sponsor, EvaluatePeople, VerifyPeople)
  VALUES (Department, WorkItem, IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), IFNULL(MasterPeople, ''), IFNULL(Sponsor, ''),
    IFNULL(EvaluatePeople, ''), IFNULL(VerifyPeople, ''));
CREATE OR REPLACE PROCEDURE Insert_SpecialPlanDetail(IN SpecialPlanId INT, IN WorkItem TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterPeople VARCHAR(100), IN EvaluatePeople VARCHAR(50))
  INSERT INTO DS_SpecialPlanDetail (SpecialPlanId, WorkItem, StartTime, CompleteTime, MasterPeople, EvaluatePeople)
  VALUES (SpecialPlanId, WorkItem, IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), IFNULL(MasterPeople, ''), IFNULL(EvaluatePeople, ''));

-- 内容、附件；提交（未提交或退回的）、撤销提交；删除（标记删除）专项计划、删除专项计划的全部明细
CREATE OR REPLACE PROCEDURE Update_SpecialPlanContentById(IN WorkItem TEXT, IN StartTime DATETIME, IN CompleteTime DATETIME,
  IN MasterPeople VARCHAR(100), IN Id INT)
  UPDATE DS_SpecialPlan s SET s.WorkItem = WorkItem, s.StartTime = IFNULL(StartTime, s.StartTime),
    s.CompleteTime = IFNULL(CompleteTime, s.CompleteTime), s.MasterPeople = IFNULL(MasterPeople, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanDetailContentById(IN WorkItem TEXT, IN StartTime DATETIME, IN CompleteTime DATETIME,
  IN MasterPeople VARCHAR(100), IN Id INT)
  UPDATE DS_SpecialPlanDetail d SET d.WorkItem = WorkItem, d.StartTime = IFNULL(StartTime, d.StartTime),
    d.CompleteTime = IFNULL(CompleteTime, d.CompleteTime), d.MasterPeople = IFNULL(MasterPeople, '') WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanAttachmengPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_SpecialPlan s SET s.AttachmentPath = IFNULL(AttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanStateById(IN Id INT)
  UPDATE DS_SpecialPlan s SET s.PlanSendState = 1, s.IsEvaluate = 0 WHERE s.Id = Id AND s.PlanSendState IN (0, 3) AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanDetailStateById(IN Id INT)
  UPDATE DS_SpecialPlanDetail d SET d.PlanSendState = 1, d.IsEvaluate = 0 WHERE d.Id = Id AND d.PlanSendState IN (0, 3) AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanUnSubmitById(IN Id INT)
  UPDATE DS_SpecialPlan s SET s.PlanSendState = 0 WHERE s.Id = Id AND s.PlanSendState = 1 AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanById(IN Id INT) UPDATE DS_SpecialPlan s SET s.IsDelete = 1 WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanDetailById(IN SpecialPlanId INT)
  UPDATE DS_SpecialPlanDetail d SET d.IsDelete = 1 WHERE d.SpecialPlanId = SpecialPlanId AND d.IsDelete = 0;

-- 评估：评估人退回修改（写下意见，退回发起人）；评估通过交审核人；审核人（或评估人）写下意见与状态
CREATE OR REPLACE PROCEDURE Update_SpecialPlanCheckNoteBySpecialPlanId(IN CheckNote TEXT, IN Id INT)
  UPDATE DS_SpecialPlan s SET s.CheckNote = CheckNote, s.PlanSendState = 3 WHERE s.Id = Id AND s.PlanSendState = 1 AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanDetailCheckNoteBySpecialPlanId(IN CheckNote TEXT, IN Id INT)
  UPDATE DS_SpecialPlanDetail d SET d.CheckNote = CheckNote, d.PlanSendState = 3 WHERE d.Id = Id AND d.PlanSendState = 1 AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanPlanSendStateByEvaluatePeople(IN PlanSendState INT, IN EvaluatePeople VARCHAR(50), IN Id INT)
  UPDATE DS_SpecialPlan s SET s.PlanSendState = PlanSendState, s.IsEvaluate = 1
  WHERE s.Id = Id AND s.EvaluatePeople = EvaluatePeople AND s.PlanSendState = 1 AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanDetailPlanSendStateByEvaluatePeople(IN PlanSendState INT, IN EvaluatePeople VARCHAR(50),
  IN Id INT)
  UPDATE DS_SpecialPlanDetail d SET d.PlanSendState = PlanSendState, d.IsEvaluate = 1
  WHERE d.Id = Id AND d.EvaluatePeople = EvaluatePeople AND d.PlanSendState = 1 AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanCheckNoteAndPlanSendStateById(IN CheckNote TEXT, IN PlanSendState INT, IN Id INT)
  UPDATE DS_SpecialPlan s SET s.CheckNote = CheckNote, s.PlanSendState = PlanSendState WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_SpecialPlanDetailCheckNoteAndPlanSendStateById(IN CheckNote TEXT, IN PlanSendState INT, IN Id INT)
  UPDATE DS_SpecialPlanDetail d SET d.CheckNote = CheckNote, d.PlanSendState = PlanSendState WHERE d.Id = Id AND d.IsDelete = 0;

-- 查询：部门的、部门某状态的、按编号；明细（ForList 带上专项计划的部门与工作）
CREATE OR REPLACE PROCEDURE Select_SpecialPlanByDepartment(IN Department VARCHAR(100))
  SELECT s.* FROM DS_SpecialPlan s WHERE s.Department = Department AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_SpecialPlanByDepartmentAndState(IN Department VARCHAR(100), IN PlanSendState INT)
  SELECT s.* FROM DS_SpecialPlan s WHERE s.Department = Department AND s.PlanSendState = PlanSendState AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_SpecialPlanById(IN Id INT) SELECT s.* FROM DS_SpecialPlan s WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_SpecialPlanDetailBySpecialPlanId(IN SpecialPlanId INT)
  SELECT d.* FROM DS_SpecialPlanDetail d WHERE d.SpecialPlanId = SpecialPlanId AND d.IsDelete = 0 ORDER BY d.Id;
CREATE OR REPLACE PROCEDURE Select_SpecialPlanDetailBySpecialPlanIdForList(IN SpecialPlanId INT)
  SELECT d.*, s.Department, s.WorkItem AS SpecialPlanWorkItem FROM DS_SpecialPlanDetail d JOIN DS_SpecialPlan s ON s.Id = d.SpecialPlanId
  WHERE d.SpecialPlanId = SpecialPlanId AND d.IsDelete = 0 AND s.IsDelete = 0 ORDER BY d.Id;
CREATE OR REPLACE PROCEDURE Select_SpecialPlanDetailById(IN Id INT)
  SELECT d.* FROM DS_SpecialPlanDetail d WHERE d.Id = Id AND d.IsDelete = 0;

-- 评估人的列表：待评估的（已提交、未评估）；已评估的；已评估且审核通过的
CREATE OR REPLACE PROCEDURE Select_SpecialPlanNoEvaluateAndNoVerify(IN EvaluatePeople VARCHAR(50))
  SELECT s.* FROM DS_SpecialPlan s WHERE s.EvaluatePeople = EvaluatePeople AND s.PlanSendState = 1 AND s.IsEvaluate = 0
    AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_SpecialPlanEvaluated(IN EvaluatePeople VARCHAR(50))
  SELECT s.* FROM DS_SpecialPlan s WHERE s.EvaluatePeople = EvaluatePeople AND s.IsEvaluate = 1 AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_SpecialPlanEvaluatedAndVerified(IN EvaluatePeople VARCHAR(50))
  SELECT s.* FROM DS_SpecialPlan s WHERE s.EvaluatePeople = EvaluatePeople AND s.IsEvaluate = 1 AND s.PlanSendState = 2
    AND s.IsDelete = 0 ORDER BY s.Id;

-- 系统日志：各种计划的创建信息（类型、编号、部门、周期、发起人、创建日期、状态）
CREATE OR REPLACE VIEW DS_SystemLogView AS
  SELECT '季度' AS PlanType, p.QuarterPlanId AS PlanId, p.MasterDepartment AS Department, p.QuarterDate AS PeriodDate, p.WorkItem,
    p.Sponsor, p.CreateDate, p.PlanSendState FROM DS_QuarterPlan p WHERE p.IsDelete = 0
  UNION ALL SELECT '月', p.MonthPlanId, p.MasterDepartment, p.MonthDate, p.WorkItem, p.Sponsor, p.CreateDate, p.PlanSendState
    FROM DS_MonthPlan p WHERE p.IsDelete = 0
  UNION ALL SELECT '周', p.WeekPlanId, p.MasterDepartment, p.WeekDate, p.WorkItem, p.Sponsor, p.CreateDate, p.PlanSendState
    FROM DS_WeekPlan p WHERE p.IsDelete = 0
  UNION ALL SELECT '个人月', p.MonthPlanId, p.MasterDepartment, p.MonthDate, p.WorkItem, p.Sponsor, p.CreateDate, p.PlanSendState
    FROM DS_UserMonthPlan p WHERE p.IsDelete = 0
  UNION ALL SELECT '个人周', p.WeekPlanId, p.MasterDepartment, p.WeekDate, p.WorkItem, p.Sponsor, p.CreateDate, p.PlanSendState
    FROM DS_UserWeekPlan p WHERE p.IsDelete = 0
  UNION ALL SELECT '专项', s.Id, s.Department, 0, s.WorkItem, s.Sponsor, s.CreateDate, s.PlanSendState
    FROM DS_SpecialPlan s WHERE s.IsDelete = 0;

-- 部门某周期审核通过的计划由谁创建（专项计划只按部门）；某编号的各种计划的创建信息
CREATE OR REPLACE PROCEDURE Select_SystemLogQuarterTrueLog(IN Department VARCHAR(100), IN QuarterDate INT)
  SELECT l.* FROM DS_SystemLogView l WHERE l.PlanType = '季度' AND l.PlanSendState = 2 AND l.Department = Department
    AND l.PeriodDate = QuarterDate ORDER BY l.CreateDate;
CREATE OR REPLACE PROCEDURE Select_SystemLogMonthTrueLog(IN Department VARCHAR(100), IN MonthDate INT)
  SELECT l.* FROM DS_SystemLogView l WHERE l.PlanType = '月' AND l.PlanSendState = 2 AND l.Department = Department
    AND l.PeriodDate = MonthDate ORDER BY l.CreateDate;
CREATE OR REPLACE PROCEDURE Select_SystemLogWeekTrueLog(IN Department VARCHAR(100), IN WeekDate INT)
  SELECT l.* FROM DS_SystemLogView l WHERE l.PlanType = '周' AND l.PlanSendState = 2 AND l.Department = Department
    AND l.PeriodDate = WeekDate ORDER BY l.CreateDate;
CREATE OR REPLACE PROCEDURE Select_SystemLogUserMonthTrueLog(IN Department VARCHAR(100), IN MonthDate INT)
  SELECT l.* FROM DS_SystemLogView l WHERE l.PlanType = '个人月' AND l.PlanSendState = 2 AND l.Department = Department
    AND l.PeriodDate = MonthDate ORDER BY l.CreateDate;
CREATE OR REPLACE PROCEDURE Select_SystemLogUserWeekTrueLog(IN Department VARCHAR(100), IN WeekDate INT)
  SELECT l.* FROM DS_SystemLogView l WHERE l.PlanType = '个人周' AND l.PlanSendState = 2 AND l.Department = Department
    AND l.PeriodDate = WeekDate ORDER BY l.CreateDate;
CREATE OR REPLACE PROCEDURE Select_SystemLogSpecialPlanTrueLog(IN Department VARCHAR(100))
  SELECT l.* FROM DS_SystemLogView l WHERE l.PlanType = '专项' AND l.PlanSendState = 2 AND l.Department = Department ORDER BY l.CreateDate;
CREATE OR REPLACE PROCEDURE Select_SystemLogByPlanId(IN PlanId INT)
  SELECT l.* FROM DS_SystemLogView l WHERE l.PlanId = PlanId ORDER BY l.PlanType;

-- 报表：某周期审核通过的计划，及各部门的计划数与完成数（两个结果）
DELIMITER //
CREATE OR REPLACE PROCEDURE Report_QuarterReport(IN QuarterDate INT)
BEGIN
  SELECT p.* FROM DS_QuarterPlan p WHERE p.QuarterDate = QuarterDate AND p.PlanSendState = 2 AND p.IsDelete = 0
  ORDER BY p.MasterDepartment, p.QuarterPlanId;
  SELECT p.MasterDepartment, COUNT(*) AS PlanCount, CAST(SUM(p.IsComplete) AS SIGNED) AS CompleteCount FROM DS_QuarterPlan p
  WHERE p.QuarterDate = QuarterDate AND p.PlanSendState = 2 AND p.IsDelete = 0 GROUP BY p.MasterDepartment ORDER BY p.MasterDepartment;
END //
CREATE OR REPLACE PROCEDURE Report_MonthReport(IN MonthDate INT)
BEGIN
  SELECT p.* FROM DS_MonthPlan p WHERE p.MonthDate = MonthDate AND p.PlanSendState = 2 AND p.IsDelete = 0
  ORDER BY p.MasterDepartment, p.MonthPlanId;
  SELECT p.MasterDepartment, COUNT(*) AS PlanCount, CAST(SUM(p.IsComplete) AS SIGNED) AS CompleteCount FROM DS_MonthPlan p
  WHERE p.MonthDate = MonthDate AND p.PlanSendState = 2 AND p.IsDelete = 0 GROUP BY p.MasterDepartment ORDER BY p.MasterDepartment;
END //
CREATE OR REPLACE PROCEDURE Report_WeekReport(IN WeekDate INT)
BEGIN
  SELECT p.* FROM DS_WeekPlan p WHERE p.WeekDate = WeekDate AND p.PlanSendState = 2 AND p.IsDelete = 0
  ORDER BY p.MasterDepartment, p.WeekPlanId;
  SELECT p.MasterDepartment, COUNT(*) AS PlanCount, CAST(SUM(p.IsComplete) AS SIGNED) AS CompleteCount FROM DS_WeekPlan p
  WHERE p.WeekDate = WeekDate AND p.PlanSendState = 2 AND p.IsDelete = 0 GROUP BY p.MasterDepartment ORDER BY p.MasterDepartment;
END //
DELIMITER ;

-- 部门与其各级上级（含自身），用于按中心筛选：中心之下的各部门
CREATE OR REPLACE VIEW DS_DepartmentAncestor AS
  WITH RECURSIVE a AS (
    SELECT d.DepartmentName, d.DepartmentName AS AncestorName, d.DepartmentParentId AS ParentId FROM DS_Department d WHERE d.IsDelete = 0
    UNION ALL
    SELECT a.DepartmentName, p.DepartmentName, p.DepartmentParentId FROM a JOIN DS_Department p ON p.DepartmentId = a.ParentId
    WHERE p.IsDelete = 0)
  SELECT a.DepartmentName, a.AncestorName FROM a;

-- 所选部门（或中心之下的部门）在两个月（周）之间审核通过的部门计划与个人计划；名称列表为一个字符串，如 'A', 'B' 或 A,B
CREATE OR REPLACE FUNCTION DS_NameList(Names TEXT) RETURNS TEXT DETERMINISTIC
  RETURN REPLACE(REPLACE(REPLACE(REPLACE(IFNULL(Names, ''), '''', ''), '，', ','), ', ', ','), ' ,', ',');
CREATE OR REPLACE PROCEDURE MonthPlanDepartment(IN MonthDateStart INT, IN MonthDateEnd INT, IN DepartmentNames TEXT)
  SELECT p.* FROM DS_MonthPlan p JOIN DS_MonthDate m ON m.Month_Id = p.MonthDate
    JOIN DS_MonthDate s ON s.Month_Id = MonthDateStart JOIN DS_MonthDate e ON e.Month_Id = MonthDateEnd
  WHERE m.MonthStartDay >= s.MonthStartDay AND m.MonthEndDay <= e.MonthEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND FIND_IN_SET(p.MasterDepartment, DS_NameList(DepartmentNames)) ORDER BY m.MonthStartDay, p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE MonthPlanDepartmentCenter(IN MonthDateStart INT, IN MonthDateEnd INT, IN CenterNames TEXT)
  SELECT p.* FROM DS_MonthPlan p JOIN DS_MonthDate m ON m.Month_Id = p.MonthDate
    JOIN DS_MonthDate s ON s.Month_Id = MonthDateStart JOIN DS_MonthDate e ON e.Month_Id = MonthDateEnd
  WHERE m.MonthStartDay >= s.MonthStartDay AND m.MonthEndDay <= e.MonthEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND p.MasterDepartment IN (SELECT a.DepartmentName FROM DS_DepartmentAncestor a WHERE FIND_IN_SET(a.AncestorName, DS_NameList(CenterNames)))
  ORDER BY m.MonthStartDay, p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE UserMonthPlanDepartment(IN MonthDateStart INT, IN MonthDateEnd INT, IN DepartmentNames TEXT)
  SELECT p.* FROM DS_UserMonthPlan p JOIN DS_MonthDate m ON m.Month_Id = p.MonthDate
    JOIN DS_MonthDate s ON s.Month_Id = MonthDateStart JOIN DS_MonthDate e ON e.Month_Id = MonthDateEnd
  WHERE m.MonthStartDay >= s.MonthStartDay AND m.MonthEndDay <= e.MonthEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND FIND_IN_SET(p.MasterDepartment, DS_NameList(DepartmentNames)) ORDER BY m.MonthStartDay, p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE UserMonthPlanDepartmentCenter(IN MonthDateStart INT, IN MonthDateEnd INT, IN CenterNames TEXT)
  SELECT p.* FROM DS_UserMonthPlan p JOIN DS_MonthDate m ON m.Month_Id = p.MonthDate
    JOIN DS_MonthDate s ON s.Month_Id = MonthDateStart JOIN DS_MonthDate e ON e.Month_Id = MonthDateEnd
  WHERE m.MonthStartDay >= s.MonthStartDay AND m.MonthEndDay <= e.MonthEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND p.MasterDepartment IN (SELECT a.DepartmentName FROM DS_DepartmentAncestor a WHERE FIND_IN_SET(a.AncestorName, DS_NameList(CenterNames)))
  ORDER BY m.MonthStartDay, p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE WeekPlanDepartment(IN WeekDateStart INT, IN WeekDateEnd INT, IN DepartmentNames TEXT)
  SELECT p.* FROM DS_WeekPlan p JOIN DS_WeekDate w ON w.Week_Id = p.WeekDate
    JOIN DS_WeekDate s ON s.Week_Id = WeekDateStart JOIN DS_WeekDate e ON e.Week_Id = WeekDateEnd
  WHERE w.WeekStartDay >= s.WeekStartDay AND w.WeekEndDay <= e.WeekEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND FIND_IN_SET(p.MasterDepartment, DS_NameList(DepartmentNames)) ORDER BY w.WeekStartDay, p.MasterDepartment, p.WeekPlanId;
CREATE OR REPLACE PROCEDURE WeekPlanDepartmentCenter(IN WeekDateStart INT, IN WeekDateEnd INT, IN CenterNames TEXT)
  SELECT p.* FROM DS_WeekPlan p JOIN DS_WeekDate w ON w.Week_Id = p.WeekDate
    JOIN DS_WeekDate s ON s.Week_Id = WeekDateStart JOIN DS_WeekDate e ON e.Week_Id = WeekDateEnd
  WHERE w.WeekStartDay >= s.WeekStartDay AND w.WeekEndDay <= e.WeekEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND p.MasterDepartment IN (SELECT a.DepartmentName FROM DS_DepartmentAncestor a WHERE FIND_IN_SET(a.AncestorName, DS_NameList(CenterNames)))
  ORDER BY w.WeekStartDay, p.MasterDepartment, p.WeekPlanId;
CREATE OR REPLACE PROCEDURE UserWeekPlanDepartment(IN WeekDateStart INT, IN WeekDateEnd INT, IN DepartmentNames TEXT)
  SELECT p.* FROM DS_UserWeekPlan p JOIN DS_WeekDate w ON w.Week_Id = p.WeekDate
    JOIN DS_WeekDate s ON s.Week_Id = WeekDateStart JOIN DS_WeekDate e ON e.Week_Id = WeekDateEnd
  WHERE w.WeekStartDay >= s.WeekStartDay AND w.WeekEndDay <= e.WeekEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND FIND_IN_SET(p.MasterDepartment, DS_NameList(DepartmentNames)) ORDER BY w.WeekStartDay, p.MasterDepartment, p.WeekPlanId;
CREATE OR REPLACE PROCEDURE UserWeekPlanDepartmentCenter(IN WeekDateStart INT, IN WeekDateEnd INT, IN CenterNames TEXT)
  SELECT p.* FROM DS_UserWeekPlan p JOIN DS_WeekDate w ON w.Week_Id = p.WeekDate
    JOIN DS_WeekDate s ON s.Week_Id = WeekDateStart JOIN DS_WeekDate e ON e.Week_Id = WeekDateEnd
  WHERE w.WeekStartDay >= s.WeekStartDay AND w.WeekEndDay <= e.WeekEndDay AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND p.MasterDepartment IN (SELECT a.DepartmentName FROM DS_DepartmentAncestor a WHERE FIND_IN_SET(a.AncestorName, DS_NameList(CenterNames)))
  ORDER BY w.WeekStartDay, p.MasterDepartment, p.WeekPlanId;

-- 某月、某周的握手
CREATE OR REPLACE PROCEDURE SelectMonthHandShake(IN MonthDate INT)
  SELECT h.* FROM DS_MonthHandShake h WHERE h.MonthDate = MonthDate ORDER BY h.HandShakeId;
CREATE OR REPLACE PROCEDURE SelectWeekHandShake(IN WeekDate INT)
  SELECT h.* FROM DS_WeekHandShake h WHERE h.WeekDate = WeekDate ORDER BY h.HandShakeId;
