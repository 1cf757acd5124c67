-- 员工个人月计划、其明细与个人月总结（流程见 05_annual.sql 开头）
-- 个人计划的 MonthPlanId 是它自己的编号；Source 为其所属部门月计划的编号（部门月计划的 Source 为季度计划编号），
-- 个人计划由此归属部门的月计划与季度计划。PlanStep 为 1 即已分解为个人周计划

CREATE OR REPLACE TABLE DS_UserMonthPlan (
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
  EvaluatePeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanSendState INT NOT NULL DEFAULT 0,
  IsConsensus INT NOT NULL DEFAULT 0,
  Remart TEXT,
  IsDelete INT NOT NULL DEFAULT 0,
  MonthDate INT NOT NULL DEFAULT 0,
  CheckNote TEXT,
  VerifyCircuitId INT NOT NULL DEFAULT 0,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  IsContinue INT NOT NULL DEFAULT 0,
  VerifyPeople VARCHAR(50) NOT NULL DEFAULT '',
  PlanStep INT NOT NULL DEFAULT 0,
  IsEvaluate INT NOT NULL DEFAULT 0,
  IsComplete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_UserMonthPlanDetail (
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

CREATE OR REPLACE TABLE DS_UserMonthSummary (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MonthDate INT NOT NULL DEFAULT 0,
  PreMonthSummary TEXT,
  MonthSummary TEXT,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  SponsorId INT NOT NULL DEFAULT 0,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  PreAttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  Department VARCHAR(100) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);

-- 增加：列按 UserPlanMonth.field 的顺序；未给评估人、审核人的，取审批流程的第一步与最后一步
CREATE OR REPLACE PROCEDURE Insert_UserMonthPlan(IN CreateDate DATETIME, IN Source VARCHAR(200), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT, IN IsDelete INT, IN MonthDate INT, IN CheckNote TEXT, IN VerifyCircuitId INT, IN Sponsor VARCHAR(50),
  IN IsContinue INT, IN VerifyPeople VARCHAR(50))
  INSERT INTO DS_UserMonthPlan (CreateDate, Source, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople, SlaveDepartment,
    SlaveDepartmentDuty, EvaluatePeople, PlanSendState, IsConsensus, Remart, IsDelete, MonthDate, CheckNote, VerifyCircuitId, Sponsor,
    IsContinue, VerifyPeople)
  SELECT IFNULL(CreateDate, NOW()), IFNULL(Source, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    COALESCE(NULLIF(EvaluatePeople, ''), e.EvaluatePeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart,
    IFNULL(IsDelete, 0), IFNULL(MonthDate, 0), CheckNote, IFNULL(VerifyCircuitId, 0), COALESCE(NULLIF(Sponsor, ''), MasterPeople, ''),
    IFNULL(IsContinue, 0), COALESCE(NULLIF(VerifyPeople, ''), e.VerifyPeople, '')
  FROM (SELECT 1) one LEFT JOIN DS_VerifyCircuitEnds e ON e.VerifyCircuitId = VerifyCircuitId;
-- 编辑：值为 CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,MonthDate,CheckNote,MonthPlanId
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanByMonthPlanId(IN CreateDate DATETIME, IN Source VARCHAR(200), IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT, IN IsDelete INT, IN MonthDate INT, IN CheckNote TEXT, IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.CreateDate = IFNULL(CreateDate, p.CreateDate), p.Source = IFNULL(Source, ''),
    p.EvaluatePeople = IFNULL(EvaluatePeople, ''), p.PlanSendState = IFNULL(PlanSendState, 0), p.IsConsensus = IFNULL(IsConsensus, 0),
    p.Remart = Remart, p.IsDelete = IFNULL(IsDelete, 0), p.MonthDate = IFNULL(MonthDate, 0), p.CheckNote = CheckNote
  WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;

-- 修改内容：值为 WorkItem,CheckNote,...,Remart,MonthPlanId；管理员修改内容
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanContentByMonthPlanId(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanContentByMonthPlanIdForAdmin(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.MonthPlanId = MonthPlanId;

-- 计划状态：按编号；评估人（主管）、审核人（经理）只改待其审核的计划，评估人审核即为评估；发起人只改自己的计划，重新提交即待重新评估；
-- 管理员不受限
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanPlanSendStateByMonthPlanId(IN PlanSendState INT, IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.PlanSendState = PlanSendState WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanPlanSendStateByEvaluatePeople(IN PlanSendState INT, IN EvaluatePeople VARCHAR(50),
  IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.PlanSendState = PlanSendState, p.IsEvaluate = 1
  WHERE p.MonthPlanId = MonthPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanPlanSendStateByVerifyPeople(IN PlanSendState INT, IN VerifyPeople VARCHAR(50),
  IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.PlanSendState = PlanSendState
  WHERE p.MonthPlanId = MonthPlanId AND p.VerifyPeople = VerifyPeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanPlanSendStateBySponsor(IN PlanSendState INT, IN Sponsor VARCHAR(50), IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.PlanSendState = PlanSendState, p.IsEvaluate = IF(PlanSendState = 1, 0, p.IsEvaluate)
  WHERE p.MonthPlanId = MonthPlanId AND p.Sponsor = Sponsor AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanByPlanSendState(IN PlanSendState INT, IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.PlanSendState = PlanSendState WHERE p.MonthPlanId = MonthPlanId;

-- 审核意见；审核意见与状态；更换评估人
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanCheckNoteByMonthPlanId(IN CheckNote TEXT, IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.CheckNote = CheckNote WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanCheckNoteAndPlanSendStateByMonthPlanId(IN CheckNote TEXT, IN PlanSendState INT,
  IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.CheckNote = CheckNote, p.PlanSendState = PlanSendState WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanEvaluatePeopleByMonthPlanId(IN EvaluatePeople VARCHAR(50), IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.EvaluatePeople = EvaluatePeople WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;

-- 个人月计划分解为个人周计划；是否已分解（1 已解决，0 未解决）
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanToUserWeekPlanByUserMonthPlanId(IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.PlanStep = 1 WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE SELECT_IsUserMonthPlanResolve(IN MonthPlanId INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.MonthPlanId = MonthPlanId AND p.PlanStep = 1 AND p.IsDelete = 0;

CREATE OR REPLACE PROCEDURE Del_UserMonthPlanByMonthPlanId(IN MonthPlanId INT)
  UPDATE DS_UserMonthPlan p SET p.IsDelete = 1 WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;

-- 查询：全部、按编号、发起人某月的（数据集与数据表）
CREATE OR REPLACE PROCEDURE Select_UserMonthPlan() SELECT p.* FROM DS_UserMonthPlan p WHERE p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanByMonthPlanId(IN MonthPlanId INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanByMonthDate(IN MonthDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.MonthDate = MonthDate AND p.Sponsor = Sponsor AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanByMonthDateAndSponsor(IN MonthDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.MonthDate = MonthDate AND p.Sponsor = Sponsor AND p.IsDelete = 0 ORDER BY p.MonthPlanId;

-- 发起人上一月的计划；上一月审核通过而未完成的；某月之前各月审核通过而未完成的（续计划）
CREATE OR REPLACE PROCEDURE Select_UserPreMonthPlan(IN MonthDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p
  WHERE p.MonthDate = (SELECT r.Month_Id FROM DS_MonthDate r JOIN DS_MonthDate m ON m.Month_Id = MonthDate
                       WHERE r.IsDelete = 0 AND DATE(r.MonthEndDay) < DATE(m.MonthStartDay) ORDER BY r.MonthEndDay DESC LIMIT 1)
    AND p.Sponsor = Sponsor AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_PreUserMonthPlanNoComplete(IN MonthDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p
  WHERE p.MonthDate = (SELECT r.Month_Id FROM DS_MonthDate r JOIN DS_MonthDate m ON m.Month_Id = MonthDate
                       WHERE r.IsDelete = 0 AND DATE(r.MonthEndDay) < DATE(m.MonthStartDay) ORDER BY r.MonthEndDay DESC LIMIT 1)
    AND p.Sponsor = Sponsor AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanContinue(IN MonthDate INT, IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p JOIN DS_MonthDate r ON r.Month_Id = p.MonthDate JOIN DS_MonthDate m ON m.Month_Id = MonthDate
  WHERE DATE(r.MonthEndDay) < DATE(m.MonthStartDay) AND p.Sponsor = Sponsor AND p.PlanSendState = 2 AND p.IsComplete = 0
    AND p.IsDelete = 0 ORDER BY r.MonthStartDay, p.MonthPlanId;

-- 评估人、审核人的列表
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanByEvaluatePeopleAndMonthPlanId(IN EvaluatePeople VARCHAR(50), IN MonthPlanId INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.MonthPlanId = MonthPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanEvaluated(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.IsEvaluate = 1 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;

-- 待用户（评估人或审核人）审核的：已提交，第二个值为评估人是否已审核（0 未评估）；审核通过且已评估的；ForPopUp 只计今天所在月
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanNoEvaluateAndNoVerify(IN UserName VARCHAR(50), IN IsEvaluate INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1
    AND p.IsEvaluate = IsEvaluate AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanNoEvaluateAndNoVerifyForPopUp(IN UserName VARCHAR(50), IN IsEvaluate INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1
    AND p.IsEvaluate = IsEvaluate AND p.IsDelete = 0 AND p.MonthDate IN (SELECT c.Month_Id FROM DS_CurrentMonthDate c) ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanEvaluatedAndVerified(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanEvaluatedAndVerifiedForPopUp(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 AND p.MonthDate IN (SELECT c.Month_Id FROM DS_CurrentMonthDate c) ORDER BY p.MonthPlanId;

-- 发起人的：尚未审核通过的（草稿箱）；在部门某月已提交待审核的（名称取前 64 个字符）；已提交的（True）与未提交的（False）；被退回的
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState <> 2 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanNoVerifyBySponsorAndMasterDepartmentAndMonth(IN Sponsor VARCHAR(50),
  IN MasterDepartment VARCHAR(100), IN MonthDate INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.Sponsor = Sponsor AND p.MasterDepartment = MasterDepartment AND p.MonthDate = MonthDate
    AND p.PlanSendState = 1 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserPlanByPlanSendStateTrue(IN Sponsor VARCHAR(50), IN MonthDate INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.Sponsor = Sponsor AND p.MonthDate = MonthDate AND p.PlanSendState IN (1, 2)
    AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserPlanByPlanSendStateFalse(IN Sponsor VARCHAR(50), IN MonthDate INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.Sponsor = Sponsor AND p.MonthDate = MonthDate AND p.PlanSendState IN (0, 3)
    AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanRetrunBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState = 3 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;

-- 部门月计划之下的个人计划；季度计划（经其部门月计划）之下的个人计划
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanByReport(IN MonthPlanId INT)
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.Source = CAST(MonthPlanId AS CHAR) AND p.IsDelete = 0 ORDER BY p.MonthPlanId;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanByQuarterPlanId(IN QuarterPlanId INT)
  SELECT p.* FROM DS_UserMonthPlan p JOIN DS_MonthPlan m ON p.Source = CAST(m.MonthPlanId AS CHAR)
  WHERE m.Source = CAST(QuarterPlanId AS CHAR) AND m.IsDelete = 0 AND p.IsDelete = 0 ORDER BY p.MonthPlanId;

-- 用户发起的、审核通过而未完成的计划
CREATE OR REPLACE PROCEDURE Select_NoCompleteUserMonthByUserName(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_UserMonthPlan p WHERE p.Sponsor = UserName AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0
  ORDER BY p.MonthPlanId;

-- 明细：批量增加（列按 UserMonthPlanDetailManager.field 的顺序）、编辑、删除一条、删除计划的全部明细、查询
CREATE OR REPLACE PROCEDURE Insert_UserMonthPlanDetail(IN MonthPlanId INT, IN MonthDetailPlanId VARCHAR(50), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT)
  INSERT INTO DS_UserMonthPlanDetail (MonthPlanId, MonthDetailPlanId, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople,
    SlaveDepartment, SlaveDepartmentDuty, EvaluatePeople, PlanSendState, IsConsensus, Remart)
  VALUES (MonthPlanId, IFNULL(MonthDetailPlanId, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    IFNULL(EvaluatePeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart);
CREATE OR REPLACE PROCEDURE Update_UserMonthPlanDetailById(IN MonthPlanId INT, IN MonthDetailPlanId VARCHAR(50), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT, IN Id INT)
  UPDATE DS_UserMonthPlanDetail d SET d.MonthPlanId = MonthPlanId, d.MonthDetailPlanId = IFNULL(MonthDetailPlanId, ''),
    d.StartTime = IFNULL(StartTime, d.StartTime), d.CompleteTime = IFNULL(CompleteTime, d.CompleteTime), d.WorkItem = WorkItem,
    d.MasterDepartment = IFNULL(MasterDepartment, ''), d.MasterPeople = IFNULL(MasterPeople, ''),
    d.SlaveDepartment = IFNULL(SlaveDepartment, ''), d.SlaveDepartmentDuty = SlaveDepartmentDuty,
    d.EvaluatePeople = IFNULL(EvaluatePeople, ''), d.PlanSendState = IFNULL(PlanSendState, 0), d.IsConsensus = IFNULL(IsConsensus, 0),
    d.Remart = Remart
  WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_UserMonthPlanDetailById(IN Id INT)
  UPDATE DS_UserMonthPlanDetail d SET d.IsDelete = 1 WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_UserMonthPlanDetail(IN MonthPlanId INT)
  UPDATE DS_UserMonthPlanDetail d SET d.IsDelete = 1 WHERE d.MonthPlanId = MonthPlanId AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanDetailById(IN Id INT)
  SELECT d.* FROM DS_UserMonthPlanDetail d WHERE d.Id = Id AND d.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserMonthPlanDetailByMonthPlanId(IN MonthPlanId INT)
  SELECT d.* FROM DS_UserMonthPlanDetail d WHERE d.MonthPlanId = MonthPlanId AND d.IsDelete = 0 ORDER BY d.Id;

-- 个人月总结：增加（列按 UserMonthSummary.field 的顺序）、编辑、两个附件路径、查询
CREATE OR REPLACE PROCEDURE Insert_PreUserMonthSummary(IN MonthDate INT, IN PreMonthSummary TEXT, IN MonthSummary TEXT,
  IN Sponsor VARCHAR(50), IN SponsorId INT, IN AttachmentPath VARCHAR(500), IN Department VARCHAR(100))
  INSERT INTO DS_UserMonthSummary (MonthDate, PreMonthSummary, MonthSummary, Sponsor, SponsorId, AttachmentPath, Department)
  VALUES (MonthDate, PreMonthSummary, MonthSummary, IFNULL(Sponsor, ''), IFNULL(SponsorId, 0), IFNULL(AttachmentPath, ''),
    IFNULL(Department, ''));
CREATE OR REPLACE PROCEDURE Update_UserMonthSummaryById(IN PreMonthSummary TEXT, IN MonthSummary TEXT, IN Id INT)
  UPDATE DS_UserMonthSummary s SET s.PreMonthSummary = PreMonthSummary, s.MonthSummary = MonthSummary WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthSummaryAttachmentPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_UserMonthSummary s SET s.AttachmentPath = IFNULL(AttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_UserMonthSummaryPreAttachmentPathById(IN PreAttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_UserMonthSummary s SET s.PreAttachmentPath = IFNULL(PreAttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_UserMonthSummaryByMonthDateAndDepartment(IN MonthDate INT, IN Department VARCHAR(100))
  SELECT s.* FROM DS_UserMonthSummary s WHERE s.MonthDate = MonthDate AND s.Department = Department AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_UserMonthSummaryById(IN Id INT)
  SELECT s.* FROM DS_UserMonthSummary s WHERE s.Id = Id AND s.IsDelete = 0;
