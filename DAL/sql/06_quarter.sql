-- 季度计划及其明细（流程见 05_annual.sql 开头）
-- QuarterDate 为季度周期的编号（DS_QuarterDate.Quarter_Id）；计划经审批并入年度总计划后带有 TotalPlanId

CREATE OR REPLACE TABLE DS_QuarterPlan (
  QuarterPlanId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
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
  QuarterDate INT NOT NULL DEFAULT 0,
  VerifyCircuitId INT NOT NULL DEFAULT 0,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  CheckNote TEXT,
  VerifyPeople VARCHAR(50) NOT NULL DEFAULT '',
  StrategicPlanId INT NOT NULL DEFAULT 0,
  TotalPlanId INT NOT NULL DEFAULT 0,
  IsEvaluate INT NOT NULL DEFAULT 0,
  IsComplete INT NOT NULL DEFAULT 0,
  IsDelete INT NOT NULL DEFAULT 0
);

-- 季度计划明细（列按 Model.QuarterDetailPlan 与 QuarterPlanDetailManager.field）
CREATE OR REPLACE TABLE DS_QuarterPlanDetail (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  QuarterPlanId VARCHAR(50) NOT NULL DEFAULT '',
  QuarterDetailPlanId VARCHAR(50) NOT NULL DEFAULT '',
  MonthPlanId VARCHAR(50) NOT NULL DEFAULT '',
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

-- 今天所在的季度周期
CREATE OR REPLACE VIEW DS_CurrentQuarterDate AS
  SELECT q.Quarter_Id FROM DS_QuarterDate q
  WHERE DATE(q.QuarterStartDay) <= CURDATE() AND CURDATE() <= DATE(q.QuarterEndDay) AND q.IsDelete = 0;

-- 增加：列按 QuarterPlanofManager.field 的顺序
CREATE OR REPLACE PROCEDURE Insert_QuarterPlan(IN StartTime DATETIME, IN CompleteTime DATETIME, IN WorkItem TEXT,
  IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT,
  IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT, IN QuarterDate INT, IN VerifyCircuitId INT,
  IN Sponsor VARCHAR(50), IN CheckNote TEXT, IN VerifyPeople VARCHAR(50), IN StrategicPlanId INT)
  INSERT INTO DS_QuarterPlan (StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople, SlaveDepartment, SlaveDepartmentDuty,
    EvaluatePeople, PlanSendState, IsConsensus, Remart, QuarterDate, VerifyCircuitId, Sponsor, CheckNote, VerifyPeople, StrategicPlanId)
  VALUES (IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem, IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''),
    IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty, IFNULL(EvaluatePeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0),
    Remart, IFNULL(QuarterDate, 0), IFNULL(VerifyCircuitId, 0), IFNULL(Sponsor, ''), CheckNote, IFNULL(VerifyPeople, ''),
    IFNULL(StrategicPlanId, 0));

-- 编辑全部列（列同增加，最后为计划编号）
CREATE OR REPLACE PROCEDURE Update_QuarterPlanByQuarterPlanId(IN StartTime DATETIME, IN CompleteTime DATETIME, IN WorkItem TEXT,
  IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT,
  IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT, IN QuarterDate INT, IN VerifyCircuitId INT,
  IN Sponsor VARCHAR(50), IN CheckNote TEXT, IN VerifyPeople VARCHAR(50), IN StrategicPlanId INT, IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.StartTime = IFNULL(StartTime, p.StartTime), p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime),
    p.WorkItem = WorkItem, p.MasterDepartment = IFNULL(MasterDepartment, ''), p.MasterPeople = IFNULL(MasterPeople, ''),
    p.SlaveDepartment = IFNULL(SlaveDepartment, ''), p.SlaveDepartmentDuty = SlaveDepartmentDuty,
    p.EvaluatePeople = IFNULL(EvaluatePeople, ''), p.PlanSendState = IFNULL(PlanSendState, 0), p.IsConsensus = IFNULL(IsConsensus, 0),
    p.Remart = Remart, p.QuarterDate = IFNULL(QuarterDate, 0), p.VerifyCircuitId = IFNULL(VerifyCircuitId, 0),
    p.Sponsor = IFNULL(Sponsor, ''), p.CheckNote = CheckNote, p.VerifyPeople = IFNULL(VerifyPeople, ''),
    p.StrategicPlanId = IFNULL(StrategicPlanId, 0)
  WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;

-- 重新设置计划内容
CREATE OR REPLACE PROCEDURE Update_QuarterPlanContentByQuarterPlanId(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;

-- 计划状态：按编号；评估人、审核人只改待其审核的计划；发起人只改自己的计划；管理员不受限
CREATE OR REPLACE PROCEDURE Update_QuarterPlanPlanSendStateByQuarterPlanId(IN PlanSendState INT, IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.PlanSendState = PlanSendState WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterPlanPlanSendStateByEvaluatePeople(IN PlanSendState INT, IN EvaluatePeople VARCHAR(50),
  IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.PlanSendState = PlanSendState
  WHERE p.QuarterPlanId = QuarterPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterPlanPlanSendStateByVerifyPeople(IN PlanSendState INT, IN VerifyPeople VARCHAR(50),
  IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.PlanSendState = PlanSendState
  WHERE p.QuarterPlanId = QuarterPlanId AND p.VerifyPeople = VerifyPeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterPlanPlanSendStateBySponsor(IN PlanSendState INT, IN Sponsor VARCHAR(50), IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.PlanSendState = PlanSendState
  WHERE p.QuarterPlanId = QuarterPlanId AND p.Sponsor = Sponsor AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterPlanByPlanSendState(IN PlanSendState INT, IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.PlanSendState = PlanSendState WHERE p.QuarterPlanId = QuarterPlanId;

-- 审核意见与状态一并修改（两种参数顺序）
CREATE OR REPLACE PROCEDURE Update_QuarterPlanPlanSendStateAndCheckNoteByQuarterPlanId(IN PlanSendState INT, IN CheckNote TEXT,
  IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.PlanSendState = PlanSendState, p.CheckNote = CheckNote
  WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterPlanCheckNoteAndPlanSendStateByQuarterPlanId(IN CheckNote TEXT, IN PlanSendState INT,
  IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.CheckNote = CheckNote, p.PlanSendState = PlanSendState
  WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;

-- 评估：评估人对审核通过的计划写下是否完成与意见；撤销评估
CREATE OR REPLACE PROCEDURE Update_QuarterPlanByEvaluatePeople(IN IsComplete INT, IN CheckNote TEXT, IN EvaluatePeople VARCHAR(50),
  IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.IsEvaluate = 1, p.IsComplete = IFNULL(IsComplete, 0), p.CheckNote = CheckNote
  WHERE p.QuarterPlanId = QuarterPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 2 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_QuarterPlanNoEvaluateByQuarterPlanId(IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.IsEvaluate = 0, p.IsComplete = 0 WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;

-- 更换审核人
CREATE OR REPLACE PROCEDURE Update_QuarterPlanVerifyPeopleByQuarterPlanId(IN VerifyPeople VARCHAR(50), IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.VerifyPeople = VerifyPeople WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;

-- 并入年度总计划：总计划审批完成，季度计划随之通过
CREATE OR REPLACE PROCEDURE Update_QuarterPlanWithTotalPlanByQuarterPlanId(IN TotalPlanId INT, IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.TotalPlanId = TotalPlanId, p.PlanSendState = 2 WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;

-- 删除；连同其年度总计划一起删除
CREATE OR REPLACE PROCEDURE Del_QuarterPlanByQuarterPlanId(IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p SET p.IsDelete = 1 WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_QuarterPlanWithTotalPlanByQuarterPlanId(IN QuarterPlanId INT)
  UPDATE DS_QuarterPlan p LEFT JOIN DS_TotalPlan t ON t.TotalPlanId = p.TotalPlanId
  SET p.IsDelete = 1, t.IsDelete = 1 WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;

-- 查询：全部、按编号、部门与季度、发起人、状态、战略计划、总计划、季度（数据集）、主责部门（数据集）
CREATE OR REPLACE PROCEDURE Select_QuarterPlan() SELECT p.* FROM DS_QuarterPlan p WHERE p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByQuarterPlanId(IN QuarterPlanId INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByDepartmentQuarterDate(IN MasterDepartment VARCHAR(100), IN QuarterDate INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.MasterDepartment = MasterDepartment AND p.QuarterDate = QuarterDate AND p.IsDelete = 0
  ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE p.Sponsor = Sponsor AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByPlanSendState(IN PlanSendState INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.PlanSendState = PlanSendState AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByStrategicPlanId(IN StrategicPlanId INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.StrategicPlanId = StrategicPlanId AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByTotalPlanId(IN TotalPlanId INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.TotalPlanId = TotalPlanId AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByQuarterDate(IN QuarterDate INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.QuarterDate = QuarterDate AND p.IsDelete = 0 ORDER BY p.MasterDepartment, p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByMasterDepartment(IN MasterDepartment VARCHAR(100))
  SELECT p.* FROM DS_QuarterPlan p WHERE p.MasterDepartment = MasterDepartment AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;

-- 部门（编号）在某季度分解某战略计划的季度计划：值为 部门id,时间,计划ID
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByDepartmentQuarterDateStrategicPlanId(IN DepartmentId INT, IN QuarterDate INT,
  IN StrategicPlanId INT)
  SELECT p.* FROM DS_QuarterPlan p JOIN DS_Department d ON d.DepartmentName = p.MasterDepartment
  WHERE d.DepartmentId = DepartmentId AND p.QuarterDate = QuarterDate AND p.StrategicPlanId = StrategicPlanId AND p.IsDelete = 0
  ORDER BY p.QuarterPlanId;

-- 评估人、审核人的列表
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByEvaluatePeopleAndQuarterPlanId(IN EvaluatePeople VARCHAR(50), IN QuarterPlanId INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.QuarterPlanId = QuarterPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanNoEvaluateByEvaluatePeople(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p
  WHERE p.EvaluatePeople = EvaluatePeople AND p.IsEvaluate = 0 AND p.PlanSendState IN (1, 2) AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanNoVerifyByVerifyPeople(IN VerifyPeople VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE p.VerifyPeople = VerifyPeople AND p.PlanSendState = 1 AND p.IsDelete = 0
  ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanEvaluated(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.IsEvaluate = 1 AND p.IsDelete = 0
  ORDER BY p.QuarterPlanId;

-- 待用户（评估人或审核人）审核的：已提交、未评估；审核通过且已评估的；ForPopUp 只计今天所在季度
CREATE OR REPLACE PROCEDURE Select_QuarterPlanNoEvaluateAndNoVerify(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1 AND p.IsEvaluate = 0
    AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanNoEvaluateAndNoVerifyForPopUp(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1 AND p.IsEvaluate = 0
    AND p.IsDelete = 0 AND p.QuarterDate IN (SELECT c.Quarter_Id FROM DS_CurrentQuarterDate c) ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanEvaluatedAndVerified(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanEvaluatedAndVerifiedForPopUp(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 AND p.QuarterDate IN (SELECT c.Quarter_Id FROM DS_CurrentQuarterDate c) ORDER BY p.QuarterPlanId;

-- 发起人在部门某季度未提交的、待审核的；被退回的
CREATE OR REPLACE PROCEDURE Select_QuarterPlanNoSubmitByMasterDepartmentAndQuarterDate(IN Sponsor VARCHAR(50),
  IN MasterDepartment VARCHAR(100), IN QuarterDate INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.Sponsor = Sponsor AND p.MasterDepartment = MasterDepartment AND p.QuarterDate = QuarterDate
    AND p.PlanSendState = 0 AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanNoVerifyByMasterDepartmentAndQuarterDate(IN Sponsor VARCHAR(50),
  IN MasterDepartment VARCHAR(100), IN QuarterDate INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.Sponsor = Sponsor AND p.MasterDepartment = MasterDepartment AND p.QuarterDate = QuarterDate
    AND p.PlanSendState = 1 AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanRetrunBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState = 3 AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;

-- 报表：某季度审核通过的计划；部门某季度的计划数
CREATE OR REPLACE PROCEDURE Select_QuarterPlanByPlanSendStateToReport(IN QuarterDate INT)
  SELECT p.* FROM DS_QuarterPlan p WHERE p.QuarterDate = QuarterDate AND p.PlanSendState = 2 AND p.IsDelete = 0
  ORDER BY p.MasterDepartment, p.QuarterPlanId;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanCount(IN MasterDepartment VARCHAR(100), IN QuarterDate INT)
  SELECT COUNT(*) AS PlanCount FROM DS_QuarterPlan p
  WHERE p.MasterDepartment = MasterDepartment AND p.QuarterDate = QuarterDate AND p.IsDelete = 0;

-- 用户部门作为配合部门的审核通过的计划：第一个结果为全部，第二个为今天所在季度的
DELIMITER //
CREATE OR REPLACE PROCEDURE Select_QuarterPlanBySlaveDepartment(IN RealName VARCHAR(50), IN UserName VARCHAR(50))
BEGIN
  SELECT p.* FROM DS_QuarterPlan p JOIN DS_UserInfoView u ON u.UserName = UserName
  WHERE FIND_IN_SET(u.DepartmentName, p.SlaveDepartment) AND p.PlanSendState = 2 AND p.IsDelete = 0 ORDER BY p.QuarterPlanId;
  SELECT p.* FROM DS_QuarterPlan p JOIN DS_UserInfoView u ON u.UserName = UserName
  WHERE FIND_IN_SET(u.DepartmentName, p.SlaveDepartment) AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND p.QuarterDate IN (SELECT c.Quarter_Id FROM DS_CurrentQuarterDate c) ORDER BY p.QuarterPlanId;
END //
DELIMITER ;

-- 用户发起的、审核通过而未完成的计划
CREATE OR REPLACE PROCEDURE Select_NoCompleteQuarterByUserName(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_QuarterPlan p WHERE p.Sponsor = UserName AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0
  ORDER BY p.QuarterPlanId;

-- 某年季度计划的下一个序号：该年各季度已有计划数加一
CREATE OR REPLACE FUNCTION GetQuarterPlanSort(QuarterYear VARCHAR(10)) RETURNS VARCHAR(20) READS SQL DATA
  RETURN (SELECT COUNT(*) + 1 FROM DS_QuarterPlan p JOIN DS_QuarterDate q ON q.Quarter_Id = p.QuarterDate
          WHERE q.QuarterYear = QuarterYear AND p.IsDelete = 0);

-- 明细：增加、编辑（列按 QuarterPlanDetailManager.field 的顺序）、删除一条、删除计划的全部明细
CREATE OR REPLACE PROCEDURE Insert_QuarterPlanDetail(IN QuarterPlanId VARCHAR(50), IN QuarterDetailPlanId VARCHAR(50),
  IN MonthPlanId VARCHAR(50), IN StartTime DATETIME, IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100),
  IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT)
  INSERT INTO DS_QuarterPlanDetail (QuarterPlanId, QuarterDetailPlanId, MonthPlanId, StartTime, CompleteTime, WorkItem,
    MasterDepartment, MasterPeople, SlaveDepartment, SlaveDepartmentDuty, EvaluatePeople, PlanSendState, IsConsensus, Remart)
  VALUES (QuarterPlanId, IFNULL(QuarterDetailPlanId, ''), IFNULL(MonthPlanId, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()),
    WorkItem, IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    IFNULL(EvaluatePeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart);
CREATE OR REPLACE PROCEDURE Update_QuarterPlanDetailById(IN QuarterPlanId VARCHAR(50), IN QuarterDetailPlanId VARCHAR(50),
  IN MonthPlanId VARCHAR(50), IN StartTime DATETIME, IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100),
  IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT, IN Id INT)
  UPDATE DS_QuarterPlanDetail d SET d.QuarterPlanId = QuarterPlanId, d.QuarterDetailPlanId = IFNULL(QuarterDetailPlanId, ''),
    d.MonthPlanId = IFNULL(MonthPlanId, ''), d.StartTime = IFNULL(StartTime, d.StartTime), d.CompleteTime = IFNULL(CompleteTime, d.CompleteTime),
    d.WorkItem = WorkItem, d.MasterDepartment = IFNULL(MasterDepartment, ''), d.MasterPeople = IFNULL(MasterPeople, ''),
    d.SlaveDepartment = IFNULL(SlaveDepartment, ''), d.SlaveDepartmentDuty = SlaveDepartmentDuty,
    d.EvaluatePeople = IFNULL(EvaluatePeople, ''), d.PlanSendState = IFNULL(PlanSendState, 0), d.IsConsensus = IFNULL(IsConsensus, 0),
    d.Remart = Remart
  WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_QuarterPlanDetailById(IN Id INT)
  UPDATE DS_QuarterPlanDetail d SET d.IsDelete = 1 WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_QuarterPlanDetail(IN QuarterPlanId VARCHAR(50))
  UPDATE DS_QuarterPlanDetail d SET d.IsDelete = 1 WHERE d.QuarterPlanId = QuarterPlanId AND d.IsDelete = 0;

-- 明细查询；计划最大的明细序号（没有明细时为 0）
CREATE OR REPLACE PROCEDURE Select_QuarterPlanDetail() SELECT d.* FROM DS_QuarterPlanDetail d WHERE d.IsDelete = 0 ORDER BY d.Id;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanDetailById(IN Id INT)
  SELECT d.* FROM DS_QuarterPlanDetail d WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanDetailByQuarterPlanId(IN QuarterPlanId VARCHAR(50))
  SELECT d.* FROM DS_QuarterPlanDetail d WHERE d.QuarterPlanId = QuarterPlanId AND d.IsDelete = 0 ORDER BY d.Id;
CREATE OR REPLACE PROCEDURE Select_QuarterPlanDetailMaxIdByQuarterPlanId(IN QuarterPlanId VARCHAR(50))
  SELECT IFNULL(MAX(CAST(d.QuarterDetailPlanId AS SIGNED)), 0) AS MaxId FROM DS_QuarterPlanDetail d
  WHERE d.QuarterPlanId = QuarterPlanId AND d.IsDelete = 0;
