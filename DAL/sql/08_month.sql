-- 月计划及其明细（流程见 05_annual.sql 开头）
-- MonthDate 为月周期的编号（DS_MonthDate.Month_Id）；PlanStep 为 1 即已分解为周计划；Source 为计划的来源
-- 增加时未给评估人、审核人的，取审批流程（VerifyCircuitId）的第一步与最后一步；未给发起人的，发起人为主责人

CREATE OR REPLACE TABLE DS_MonthPlan (
  MonthPlanId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  Source VARCHAR(200) NOT NULL DEFAULT '',
  StartTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  WorkItem TEXT,
  MasterDepartment VARCHAR(100) NOT NULL DEFAULT '',
  MasterPeople VARCHAR(100) NOT NULL DEFAULT '',
  SlaveDepartment VARCHAR(500) NOT NULL DEFAULT '',
  SlaveDepartmentDuty TEXT,
  VerifyPeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanSendState INT NOT NULL DEFAULT 0,
  IsConsensus INT NOT NULL DEFAULT 0,
  Remart TEXT,
  IsDelete INT NOT NULL DEFAULT 0,
  MonthDate INT NOT NULL DEFAULT 0,
  CheckNote TEXT,
  VerifyCircuitId INT NOT NULL DEFAULT 0,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  IsContinue INT NOT NULL DEFAULT 0,
  EvaluatePeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanStep INT NOT NULL DEFAULT 0,
  IsEvaluate INT NOT NULL DEFAULT 0,
  IsComplete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_MonthPlanDetail (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MonthPlanId INT NOT NULL DEFAULT 0,
  MonthDetailPlanId VARCHAR(50) NOT NULL DEFAULT '',
  StartTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  WorkItem TEXT,
  MasterDepartment VARCHAR(100) NOT NULL DEFAULT '',
  MasterPeople VARCHAR(100) NOT NULL DEFAULT '',
  SlaveDepartment VARCHAR(500) NOT NULL DEFAULT '',
  SlaveDepartmentDuty TEXT,
  EvaluatePeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanSendState INT NOT NULL DEFAULT 0,
  IsConsensus INT NOT NULL DEFAULT 0,
  Remart TEXT,
  IsDelete INT NOT NULL DEFAULT 0
);

-- 今天所在的月周期；审批流程的第一步（评估人）与最后一步（审核人）
CREATE OR REPLACE VIEW DS_CurrentMonthDate AS
  SELECT m.Month_Id FROM DS_MonthDate m
  WHERE DATE(m.MonthStartDay) <= CURDATE() AND CURDATE() <= DATE(m.MonthEndDay) AND m.IsDelete = 0;
CREATE OR REPLACE VIEW DS_VerifyCircuitEnds AS
  SELECT c.VerifyCircuitId,
    (SELECT f.VerifyPeople FROM DS_VerifyCircuit f WHERE f.VerifyCircuitId = c.VerifyCircuitId ORDER BY f.Id LIMIT 1) AS EvaluatePeople,
    (SELECT l.VerifyPeople FROM DS_VerifyCircuit l WHERE l.VerifyCircuitId = c.VerifyCircuitId ORDER BY l.Id DESC LIMIT 1) AS VerifyPeople
  FROM DS_VerifyCircuit c GROUP BY c.VerifyCircuitId;

-- 增加：值为 MonthPlanId,CreateDate,Source,StartTime,CompleteTime,WorkItem,MasterDepartment,MasterPeople,SlaveDepartment,
-- SlaveDepartmentDuty,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,VerifyCircuitId（编号自动生成）
CREATE OR REPLACE PROCEDURE Insert_MonthPlan(IN MonthPlanId INT, IN CreateDate DATETIME, IN Source VARCHAR(200), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT, IN IsDelete INT, IN MonthDate INT, IN CheckNote TEXT, IN VerifyCircuitId INT)
  INSERT INTO DS_MonthPlan (CreateDate, Source, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople, SlaveDepartment,
    SlaveDepartmentDuty, EvaluatePeople, PlanSendState, IsConsensus, Remart, IsDelete, MonthDate, CheckNote, VerifyCircuitId, Sponsor,
    VerifyPeople)
  SELECT IFNULL(CreateDate, NOW()), IFNULL(Source, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    COALESCE(NULLIF(EvaluatePeople, ''), e.EvaluatePeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart,
    IFNULL(IsDelete, 0), IFNULL(MonthDate, 0), CheckNote, IFNULL(VerifyCircuitId, 0), IFNULL(MasterPeople, ''), IFNULL(e.VerifyPeople, '')
  FROM (SELECT 1) one LEFT JOIN DS_VerifyCircuitEnds e ON e.VerifyCircuitId = VerifyCircuitId;

-- 批量增加：列按 Model.MonthPlan 的顺序
CREATE OR REPLACE PROCEDURE Insert_MonthPlanForAdd(IN CreateDate DATETIME, IN Source VARCHAR(200), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN VerifyPeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT, IN IsDelete INT, IN MonthDate INT, IN CheckNote TEXT, IN VerifyCircuitId INT, IN Sponsor VARCHAR(50),
  IN IsContinue INT, IN EvaluatePeople VARCHAR(50))
  INSERT INTO DS_MonthPlan (CreateDate, Source, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople, SlaveDepartment,
    SlaveDepartmentDuty, VerifyPeople, PlanSendState, IsConsensus, Remart, IsDelete, MonthDate, CheckNote, VerifyCircuitId, Sponsor,
    IsContinue, EvaluatePeople)
  SELECT IFNULL(CreateDate, NOW()), IFNULL(Source, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    COALESCE(NULLIF(VerifyPeople, ''), e.VerifyPeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart,
    IFNULL(IsDelete, 0), IFNULL(MonthDate, 0), CheckNote, IFNULL(VerifyCircuitId, 0), COALESCE(NULLIF(Sponsor, ''), MasterPeople, ''),
    IFNULL(IsContinue, 0), COALESCE(NULLIF(EvaluatePeople, ''), e.EvaluatePeople, '')
  FROM (SELECT 1) one LEFT JOIN DS_VerifyCircuitEnds e ON e.VerifyCircuitId = VerifyCircuitId;

-- 编辑：值为 CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,MonthPlanId
CREATE OR REPLACE PROCEDURE Update_MonthPlanByMonthPlanId(IN CreateDate DATETIME, IN Source VARCHAR(200), IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT, IN IsDelete INT, IN MonthDate INT, IN CheckNote TEXT, IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.CreateDate = IFNULL(CreateDate, p.CreateDate), p.Source = IFNULL(Source, ''),
    p.EvaluatePeople = IFNULL(EvaluatePeople, ''), p.PlanSendState = IFNULL(PlanSendState, 0), p.IsConsensus = IFNULL(IsConsensus, 0),
    p.Remart = Remart, p.IsDelete = IFNULL(IsDelete, 0), p.MonthDate = IFNULL(MonthDate, 0), p.CheckNote = CheckNote
  WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;

-- 修改内容：值为 WorkItem,CheckNote,...,Remart,MonthPlanId；管理员更改备注
CREATE OR REPLACE PROCEDURE Update_MonthPlanContentByMonthPlanId(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanContentByMonthPlanIdForAdmin(IN Remart TEXT, IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.Remart = Remart WHERE p.MonthPlanId = MonthPlanId;

-- 计划状态：按编号；评估人、审核人只改待其审核的计划；发起人只改自己的计划；管理员不受限
CREATE OR REPLACE PROCEDURE Update_MonthPlanPlanSendStateByMonthPlanId(IN PlanSendState INT, IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.PlanSendState = PlanSendState WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanPlanSendStateByEvaluatePeople(IN PlanSendState INT, IN EvaluatePeople VARCHAR(50),
  IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.PlanSendState = PlanSendState
  WHERE p.MonthPlanId = MonthPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanPlanSendStateByVerifyPeople(IN PlanSendState INT, IN VerifyPeople VARCHAR(50),
  IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.PlanSendState = PlanSendState
  WHERE p.MonthPlanId = MonthPlanId AND p.VerifyPeople = VerifyPeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanPlanSendStateBySponsor(IN PlanSendState INT, IN Sponsor VARCHAR(50), IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.PlanSendState = PlanSendState WHERE p.MonthPlanId = MonthPlanId AND p.Sponsor = Sponsor AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanByPlanSendState(IN PlanSendState INT, IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.PlanSendState = PlanSendState WHERE p.MonthPlanId = MonthPlanId;

-- 审核意见；审核意见与状态；更换评估人
CREATE OR REPLACE PROCEDURE Update_MonthPlanCheckNoteByMonthPlanId(IN CheckNote TEXT, IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.CheckNote = CheckNote WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanCheckNoteAndPlanSendStateByMonthPlanId(IN CheckNote TEXT, IN PlanSendState INT,
  IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.CheckNote = CheckNote, p.PlanSendState = PlanSendState WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanEvaluatePeopleByMonthPlanId(IN EvaluatePeople VARCHAR(50), IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.EvaluatePeople = EvaluatePeople WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;

-- 评估：评估人对审核通过的计划写下是否完成与意见；撤销评估
CREATE OR REPLACE PROCEDURE Update_MonthPlanByEvaluatePeople(IN IsComplete INT, IN CheckNote TEXT, IN EvaluatePeople VARCHAR(50),
  IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.IsEvaluate = 1, p.IsComplete = IFNULL(IsComplete, 0), p.CheckNote = CheckNote
  WHERE p.MonthPlanId = MonthPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 2 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_MonthPlanNoEvaluateByMonthPlanId(IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.IsEvaluate = 0, p.IsComplete = 0 WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;

-- 月计划分解为周计划；是否已分解（1 已解决，0 未解决）
CREATE OR REPLACE PROCEDURE Update_MonthPlanToWeekPlanByMonthPlanId(IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.PlanStep = 1 WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE SELECT_IsMonthPlanResolve(IN MonthPlanId INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.MonthPlanId = MonthPlanId AND p.PlanStep = 1 AND p.IsDelete = 0;

CREATE OR REPLACE PROCEDURE Del_MonthPlanByMonthPlanId(IN MonthPlanId INT)
  UPDATE DS_MonthPlan p SET p.IsDelete = 1 WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;

-- 查询：全部、按编号、月（数据集）、部门与月、状态
CREATE OR REPLACE PROCEDURE Select_MonthPlan() SELECT p.* FROM DS_MonthPlan p WHERE p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanByMonthPlanId(IN MonthPlanId INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthPlanByMonthDate(IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.MonthDate = MonthDate AND p.IsDelete = 0 ORDER BY p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanByDepartmentMonthDate(IN MasterDepartment VARCHAR(100), IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.MasterDepartment = MasterDepartment AND p.MonthDate = MonthDate AND p.IsDelete = 0
  ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanByPlanSendState(IN PlanSendState INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.PlanSendState = PlanSendState AND p.IsDelete = 0 ORDER BY p.MonthPlanId;

-- 上一月的计划；上一月审核通过而未完成的；某月之前各月审核通过而未完成的（续计划）
CREATE OR REPLACE PROCEDURE Select_PreMonthPlan(IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p
  WHERE p.MonthDate = (SELECT r.Month_Id FROM DS_MonthDate r JOIN DS_MonthDate m ON m.Month_Id = MonthDate
                       WHERE r.IsDelete = 0 AND DATE(r.MonthEndDay) < DATE(m.MonthStartDay) ORDER BY r.MonthEndDay DESC LIMIT 1)
    AND p.IsDelete = 0 ORDER BY p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_PreMonthPlanNoComplete(IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p
  WHERE p.MonthDate = (SELECT r.Month_Id FROM DS_MonthDate r JOIN DS_MonthDate m ON m.Month_Id = MonthDate
                       WHERE r.IsDelete = 0 AND DATE(r.MonthEndDay) < DATE(m.MonthStartDay) ORDER BY r.MonthEndDay DESC LIMIT 1)
    AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0 ORDER BY p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanContinue(IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p JOIN DS_MonthDate r ON r.Month_Id = p.MonthDate JOIN DS_MonthDate m ON m.Month_Id = MonthDate
  WHERE DATE(r.MonthEndDay) < DATE(m.MonthStartDay) AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0
  ORDER BY r.MonthStartDay, p.MonthPlanId;

-- 评估人、审核人的列表
CREATE OR REPLACE PROCEDURE Select_MonthPlanByEvaluatePeopleAndMonthPlanId(IN EvaluatePeople VARCHAR(50), IN MonthPlanId INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoVerifyByEvaluatePeople(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 1 AND p.IsDelete = 0
  ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoVerifyByEvaluatePeopleAndPlanSendState(IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = PlanSendState AND p.IsDelete = 0
  ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoVerifyByVerifyPeople(IN VerifyPeople VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE p.VerifyPeople = VerifyPeople AND p.PlanSendState = 1 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanEvaluated(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.IsEvaluate = 1 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;

-- 待用户（评估人或审核人）审核的：已提交、未评估；审核通过且已评估的；ForPopUp 只计今天所在月
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoEvaluateAndNoVerify(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1 AND p.IsEvaluate = 0
    AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoEvaluateAndNoVerifyForPopUp(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1 AND p.IsEvaluate = 0
    AND p.IsDelete = 0 AND p.MonthDate IN (SELECT c.Month_Id FROM DS_CurrentMonthDate c) ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanEvaluatedAndVerified(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanEvaluatedAndVerifiedForPopUp(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 AND p.MonthDate IN (SELECT c.Month_Id FROM DS_CurrentMonthDate c) ORDER BY p.MonthPlanId;

-- 发起人的：某状态的；在部门某月未提交的、待审核的；被退回的
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoSubmitBySponsorAndPlanSendState(IN Sponsor VARCHAR(50), IN PlanSendState INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState = PlanSendState AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoSubmitByMasterDepartmentAndMonthDate(IN Sponsor VARCHAR(50),
  IN MasterDepartment VARCHAR(100), IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.Sponsor = Sponsor AND p.MasterDepartment = MasterDepartment AND p.MonthDate = MonthDate
    AND p.PlanSendState = 0 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanNoVerifyByMasterDepartmentAndMonthDate(IN Sponsor VARCHAR(50),
  IN MasterDepartment VARCHAR(100), IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.Sponsor = Sponsor AND p.MasterDepartment = MasterDepartment AND p.MonthDate = MonthDate
    AND p.PlanSendState = 1 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanRetrunBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState = 3 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;

-- 报表：某月审核通过的计划；部门某月审核通过的计划；部门某月的计划数；某月已有计划数（最大序号）
CREATE OR REPLACE PROCEDURE Select_MonthPlanByPlanSendStateToReport(IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.MonthDate = MonthDate AND p.PlanSendState = 2 AND p.IsDelete = 0
  ORDER BY p.MasterDepartment, p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanByReport(IN MasterDepartment VARCHAR(100), IN MonthDate INT)
  SELECT p.* FROM DS_MonthPlan p WHERE p.MasterDepartment = MasterDepartment AND p.MonthDate = MonthDate AND p.PlanSendState = 2
    AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_MonthPlanCount(IN MasterDepartment VARCHAR(100), IN MonthDate INT)
  SELECT COUNT(*) AS PlanCount FROM DS_MonthPlan p WHERE p.MasterDepartment = MasterDepartment AND p.MonthDate = MonthDate AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthPlanSortIdMax(IN MonthDate INT)
  SELECT COUNT(*) AS SortIdMax FROM DS_MonthPlan p WHERE p.MonthDate = MonthDate AND p.IsDelete = 0;

-- 用户部门作为配合部门的审核通过的计划：第一个结果为全部，第二个为今天所在月的
DELIMITER //
CREATE OR REPLACE PROCEDURE Select_MonthPlanBySlaveDepartment(IN RealName VARCHAR(50), IN UserName VARCHAR(50))
BEGIN
  SELECT p.* FROM DS_MonthPlan p JOIN DS_UserInfoView u ON u.UserName = UserName
  WHERE FIND_IN_SET(u.DepartmentName, p.SlaveDepartment) AND p.PlanSendState = 2 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
  SELECT p.* FROM DS_MonthPlan p JOIN DS_UserInfoView u ON u.UserName = UserName
  WHERE FIND_IN_SET(u.DepartmentName, p.SlaveDepartment) AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND p.MonthDate IN (SELECT c.Month_Id FROM DS_CurrentMonthDate c) ORDER BY p.MonthPlanId;
END //
DELIMITER ;

-- 用户发起的、审核通过而未完成的计划
CREATE OR REPLACE PROCEDURE Select_NoCompleteMonthByUserName(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_MonthPlan p WHERE p.Sponsor = UserName AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0
  ORDER BY p.MonthPlanId;

-- 月、周计划的下一个序号：所给日期（月或周的结束日，如 12/31/2024 或 2024-12-31）结束的月与周中已有的计划数加一
CREATE OR REPLACE FUNCTION GetMonthWeekPlanSort(PlanDate VARCHAR(30)) RETURNS VARCHAR(20) READS SQL DATA
  RETURN (SELECT COUNT(*) + 1 FROM (
      SELECT m.MonthEndDay AS EndDay FROM DS_MonthPlan p JOIN DS_MonthDate m ON m.Month_Id = p.MonthDate WHERE p.IsDelete = 0
      UNION ALL
      SELECT w.WeekEndDay FROM DS_WeekPlan p JOIN DS_WeekDate w ON w.Week_Id = p.WeekDate WHERE p.IsDelete = 0) e
    WHERE DATE(e.EndDay) = COALESCE(STR_TO_DATE(PlanDate, '%m/%d/%Y'), DATE(PlanDate)));

-- 明细：批量增加（列按 MonthPlanDetailManager.field 的顺序）、编辑、删除、查询
CREATE OR REPLACE PROCEDURE Insert_MonthPlanDetail(IN MonthPlanId INT, IN MonthDetailPlanId VARCHAR(50), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT)
  INSERT INTO DS_MonthPlanDetail (MonthPlanId, MonthDetailPlanId, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople,
    SlaveDepartment, SlaveDepartmentDuty, EvaluatePeople, PlanSendState, IsConsensus, Remart)
  VALUES (MonthPlanId, IFNULL(MonthDetailPlanId, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    IFNULL(EvaluatePeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart);
CREATE OR REPLACE PROCEDURE Update_MonthPlanDetailById(IN MonthPlanId INT, IN MonthDetailPlanId VARCHAR(50), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT, IN Id INT)
  UPDATE DS_MonthPlanDetail d SET d.MonthPlanId = MonthPlanId, d.MonthDetailPlanId = IFNULL(MonthDetailPlanId, ''),
    d.StartTime = IFNULL(StartTime, d.StartTime), d.CompleteTime = IFNULL(CompleteTime, d.CompleteTime), d.WorkItem = WorkItem,
    d.MasterDepartment = IFNULL(MasterDepartment, ''), d.MasterPeople = IFNULL(MasterPeople, ''),
    d.SlaveDepartment = IFNULL(SlaveDepartment, ''), d.SlaveDepartmentDuty = SlaveDepartmentDuty,
    d.EvaluatePeople = IFNULL(EvaluatePeople, ''), d.PlanSendState = IFNULL(PlanSendState, 0), d.IsConsensus = IFNULL(IsConsensus, 0),
    d.Remart = Remart
  WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_MonthPlanDetailById(IN Id INT)
  UPDATE DS_MonthPlanDetail d SET d.IsDelete = 1 WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_MonthPlanDetail(IN MonthPlanId INT)
  UPDATE DS_MonthPlanDetail d SET d.IsDelete = 1 WHERE d.MonthPlanId = MonthPlanId AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthPlanDetailById(IN Id INT)
  SELECT d.* FROM DS_MonthPlanDetail d WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_MonthPlanDetailByMonthPlanId(IN MonthPlanId INT)
  SELECT d.* FROM DS_MonthPlanDetail d WHERE d.MonthPlanId = MonthPlanId AND d.IsDelete = 0 ORDER BY d.Id;
