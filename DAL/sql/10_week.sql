-- 周计划与周小结（流程见 05_annual.sql 开头，与月计划相同；序号函数 GetMonthWeekPlanSort 见 08_month.sql）
-- WeekDate 为周周期的编号（DS_WeekDate.Week_Id）；增加时未给评估人、审核人的，取审批流程的第一步与最后一步

CREATE OR REPLACE TABLE DS_WeekPlan (
  WeekPlanId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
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
  WeekDate INT NOT NULL DEFAULT 0,
  CheckNote TEXT,
  VerifyCircuitId INT NOT NULL DEFAULT 0,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  IsContinue INT NOT NULL DEFAULT 0,
  EvaluatePeople VARCHAR(50) NOT NULL DEFAULT '',
  IsEvaluate INT NOT NULL DEFAULT 0,
  IsComplete INT NOT NULL DEFAULT 0
);

-- 今天所在的周周期
CREATE OR REPLACE VIEW DS_CurrentWeekDate AS
  SELECT m.Week_Id FROM DS_WeekDate m
  WHERE DATE(m.WeekStartDay) <= CURDATE() AND CURDATE() <= DATE(m.WeekEndDay) AND m.IsDelete = 0;
-- 增加：列按 Model.WeekPlan 的顺序
CREATE OR REPLACE PROCEDURE Insert_WeekPlan(IN CreateDate DATETIME, IN Source VARCHAR(200), IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN VerifyPeople VARCHAR(50), IN PlanSendState INT, IN IsConsensus INT,
  IN Remart TEXT, IN IsDelete INT, IN WeekDate INT, IN CheckNote TEXT, IN VerifyCircuitId INT, IN Sponsor VARCHAR(50),
  IN IsContinue INT, IN EvaluatePeople VARCHAR(50))
  INSERT INTO DS_WeekPlan (CreateDate, Source, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople, SlaveDepartment,
    SlaveDepartmentDuty, VerifyPeople, PlanSendState, IsConsensus, Remart, IsDelete, WeekDate, CheckNote, VerifyCircuitId, Sponsor,
    IsContinue, EvaluatePeople)
  SELECT IFNULL(CreateDate, NOW()), IFNULL(Source, ''), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    COALESCE(NULLIF(VerifyPeople, ''), e.VerifyPeople, ''), IFNULL(PlanSendState, 0), IFNULL(IsConsensus, 0), Remart,
    IFNULL(IsDelete, 0), IFNULL(WeekDate, 0), CheckNote, IFNULL(VerifyCircuitId, 0), COALESCE(NULLIF(Sponsor, ''), MasterPeople, ''),
    IFNULL(IsContinue, 0), COALESCE(NULLIF(EvaluatePeople, ''), e.EvaluatePeople, '')
  FROM (SELECT 1) one LEFT JOIN DS_VerifyCircuitEnds e ON e.VerifyCircuitId = VerifyCircuitId;

-- 编辑：值为 CreateDate,Source,EvaluatePeople,PlanSendState,IsConsensus,Remart,IsDelete,WeekDate,CheckNote,WeekPlanId
CREATE OR REPLACE PROCEDURE Update_WeekPlanByWeekPlanId(IN CreateDate DATETIME, IN Source VARCHAR(200), IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT, IN IsConsensus INT, IN Remart TEXT, IN IsDelete INT, IN WeekDate INT, IN CheckNote TEXT, IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.CreateDate = IFNULL(CreateDate, p.CreateDate), p.Source = IFNULL(Source, ''),
    p.EvaluatePeople = IFNULL(EvaluatePeople, ''), p.PlanSendState = IFNULL(PlanSendState, 0), p.IsConsensus = IFNULL(IsConsensus, 0),
    p.Remart = Remart, p.IsDelete = IFNULL(IsDelete, 0), p.WeekDate = IFNULL(WeekDate, 0), p.CheckNote = CheckNote
  WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;

-- 修改周计划内容（值为 WorkItem,CheckNote,...,Remart,WeekPlanId；过程名沿用 ByMonthPlanId），管理员修改周计划内容
CREATE OR REPLACE PROCEDURE Update_WeekPlanContentByMonthPlanId(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanContentByMonthPlanIdForAdmin(IN WorkItem TEXT, IN CheckNote TEXT, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500),
  IN SlaveDepartmentDuty TEXT, IN Remart TEXT, IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.WorkItem = WorkItem, p.CheckNote = CheckNote, p.StartTime = IFNULL(StartTime, p.StartTime),
    p.CompleteTime = IFNULL(CompleteTime, p.CompleteTime), p.MasterDepartment = IFNULL(MasterDepartment, ''),
    p.MasterPeople = IFNULL(MasterPeople, ''), p.SlaveDepartment = IFNULL(SlaveDepartment, ''),
    p.SlaveDepartmentDuty = SlaveDepartmentDuty, p.Remart = Remart
  WHERE p.WeekPlanId = WeekPlanId;

-- 计划状态：按编号；评估人、审核人只改待其审核的计划；发起人只改自己的计划；管理员不受限
CREATE OR REPLACE PROCEDURE Update_WeekPlanPlanSendStateByWeekPlanId(IN PlanSendState INT, IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.PlanSendState = PlanSendState WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanPlanSendStateByEvaluatePeople(IN PlanSendState INT, IN EvaluatePeople VARCHAR(50),
  IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.PlanSendState = PlanSendState
  WHERE p.WeekPlanId = WeekPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanPlanSendStateByVerifyPeople(IN PlanSendState INT, IN VerifyPeople VARCHAR(50),
  IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.PlanSendState = PlanSendState
  WHERE p.WeekPlanId = WeekPlanId AND p.VerifyPeople = VerifyPeople AND p.PlanSendState = 1 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanPlanSendStateBySponsor(IN PlanSendState INT, IN Sponsor VARCHAR(50), IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.PlanSendState = PlanSendState WHERE p.WeekPlanId = WeekPlanId AND p.Sponsor = Sponsor AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanByPlanSendState(IN PlanSendState INT, IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.PlanSendState = PlanSendState WHERE p.WeekPlanId = WeekPlanId;

-- 审核意见；审核意见与状态；更换评估人
CREATE OR REPLACE PROCEDURE Update_WeekPlanCheckNoteByWeekPlanId(IN CheckNote TEXT, IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.CheckNote = CheckNote WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanCheckNoteAndPlanSendStateByWeekPlanId(IN CheckNote TEXT, IN PlanSendState INT,
  IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.CheckNote = CheckNote, p.PlanSendState = PlanSendState WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanEvaluatePeopleByWeekPlanId(IN EvaluatePeople VARCHAR(50), IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.EvaluatePeople = EvaluatePeople WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;

-- 评估：评估人对审核通过的计划写下是否完成与意见；撤销评估
CREATE OR REPLACE PROCEDURE Update_WeekPlanByEvaluatePeople(IN IsComplete INT, IN CheckNote TEXT, IN EvaluatePeople VARCHAR(50),
  IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.IsEvaluate = 1, p.IsComplete = IFNULL(IsComplete, 0), p.CheckNote = CheckNote
  WHERE p.WeekPlanId = WeekPlanId AND p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 2 AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekPlanNoEvaluateByWeekPlanId(IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.IsEvaluate = 0, p.IsComplete = 0 WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;

CREATE OR REPLACE PROCEDURE Del_WeekPlanByWeekPlanId(IN WeekPlanId INT)
  UPDATE DS_WeekPlan p SET p.IsDelete = 1 WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;

-- 查询：全部、按编号、月（数据集）、部门与月、状态
CREATE OR REPLACE PROCEDURE Select_WeekPlan() SELECT p.* FROM DS_WeekPlan p WHERE p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanByWeekPlanId(IN WeekPlanId INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_WeekPlanByWeekDate(IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.WeekDate = WeekDate AND p.IsDelete = 0 ORDER BY p.MasterDepartment, p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanByDepartmentWeekDate(IN MasterDepartment VARCHAR(100), IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.MasterDepartment = MasterDepartment AND p.WeekDate = WeekDate AND p.IsDelete = 0
  ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanByMasterDepartment(IN MasterDepartment VARCHAR(100))
  SELECT p.* FROM DS_WeekPlan p WHERE p.MasterDepartment = MasterDepartment AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanByPlanSendState(IN PlanSendState INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.PlanSendState = PlanSendState AND p.IsDelete = 0 ORDER BY p.WeekPlanId;

-- 上一周的计划（第二个结果为上一周中新建的计划）；上一周审核通过而未完成的；某周之前各周审核通过而未完成的（续计划）
DELIMITER //
CREATE OR REPLACE PROCEDURE Select_PreWeekPlan(IN WeekDate INT)
BEGIN
  DECLARE pre INT DEFAULT (SELECT r.Week_Id FROM DS_WeekDate r JOIN DS_WeekDate w ON w.Week_Id = WeekDate
                           WHERE r.IsDelete = 0 AND DATE(r.WeekEndDay) < DATE(w.WeekStartDay) ORDER BY r.WeekEndDay DESC LIMIT 1);
  SELECT p.* FROM DS_WeekPlan p WHERE p.WeekDate = pre AND p.IsDelete = 0 ORDER BY p.MasterDepartment, p.WeekPlanId;
  SELECT p.* FROM DS_WeekPlan p JOIN DS_WeekDate r ON r.Week_Id = pre
  WHERE DATE(r.WeekStartDay) <= DATE(p.CreateDate) AND DATE(p.CreateDate) <= DATE(r.WeekEndDay) AND p.IsDelete = 0
  ORDER BY p.MasterDepartment, p.WeekPlanId;
END //
DELIMITER ;
CREATE OR REPLACE PROCEDURE Select_PreWeekPlanNoComplete(IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p
  WHERE p.WeekDate = (SELECT r.Week_Id FROM DS_WeekDate r JOIN DS_WeekDate m ON m.Week_Id = WeekDate
                       WHERE r.IsDelete = 0 AND DATE(r.WeekEndDay) < DATE(m.WeekStartDay) ORDER BY r.WeekEndDay DESC LIMIT 1)
    AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0 ORDER BY p.MasterDepartment, p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanContinue(IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p JOIN DS_WeekDate r ON r.Week_Id = p.WeekDate JOIN DS_WeekDate m ON m.Week_Id = WeekDate
  WHERE DATE(r.WeekEndDay) < DATE(m.WeekStartDay) AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0
  ORDER BY r.WeekStartDay, p.WeekPlanId;

-- 评估人、审核人的列表
CREATE OR REPLACE PROCEDURE Select_WeekPlanByEvaluatePeopleAndWeekPlanId(IN EvaluatePeople VARCHAR(50), IN WeekPlanId INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.WeekPlanId = WeekPlanId AND p.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoVerifyByEvaluatePeople(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = 1 AND p.IsDelete = 0
  ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoVerifyByEvaluatePeopleAndPlanSendState(IN EvaluatePeople VARCHAR(50),
  IN PlanSendState INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.PlanSendState = PlanSendState AND p.IsDelete = 0
  ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoVerifyByVerifyPeople(IN VerifyPeople VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE p.VerifyPeople = VerifyPeople AND p.PlanSendState = 1 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanEvaluated(IN EvaluatePeople VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE p.EvaluatePeople = EvaluatePeople AND p.IsEvaluate = 1 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;

-- 待用户（评估人或审核人）审核的：已提交、未评估；审核通过且已评估的；ForPopUp 只计今天所在周
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoEvaluateAndNoVerify(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1 AND p.IsEvaluate = 0
    AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoEvaluateAndNoVerifyForPopUp(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 1 AND p.IsEvaluate = 0
    AND p.IsDelete = 0 AND p.WeekDate IN (SELECT c.Week_Id FROM DS_CurrentWeekDate c) ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanEvaluatedAndVerified(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanEvaluatedAndVerifiedForPopUp(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE UserName IN (p.EvaluatePeople, p.VerifyPeople) AND p.PlanSendState = 2 AND p.IsEvaluate = 1
    AND p.IsDelete = 0 AND p.WeekDate IN (SELECT c.Week_Id FROM DS_CurrentWeekDate c) ORDER BY p.WeekPlanId;

-- 发起人的：某状态的；在部门某周未提交的、待审核的；被退回的
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoSubmitBySponsorAndPlanSendState(IN Sponsor VARCHAR(50), IN PlanSendState INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState = PlanSendState AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoSubmitByMasterDepartmentAndWeekDate(IN Sponsor VARCHAR(50),
  IN MasterDepartment VARCHAR(100), IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.Sponsor = Sponsor AND p.MasterDepartment = MasterDepartment AND p.WeekDate = WeekDate
    AND p.PlanSendState = 0 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanNoVerifyByMasterDepartmentAndWeekDate(IN Sponsor VARCHAR(50),
  IN MasterDepartment VARCHAR(100), IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.Sponsor = Sponsor AND p.MasterDepartment = MasterDepartment AND p.WeekDate = WeekDate
    AND p.PlanSendState = 1 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanRetrunBySponsor(IN Sponsor VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE p.Sponsor = Sponsor AND p.PlanSendState = 3 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;

-- 报表：某周审核通过的计划；部门某周审核通过的计划；部门某周的计划数
CREATE OR REPLACE PROCEDURE Select_WeekPlanByPlanSendStateToReport(IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.WeekDate = WeekDate AND p.PlanSendState = 2 AND p.IsDelete = 0
  ORDER BY p.MasterDepartment, p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanByReport(IN MasterDepartment VARCHAR(100), IN WeekDate INT)
  SELECT p.* FROM DS_WeekPlan p WHERE p.MasterDepartment = MasterDepartment AND p.WeekDate = WeekDate AND p.PlanSendState = 2
    AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
CREATE OR REPLACE PROCEDURE Select_WeekPlanCount(IN MasterDepartment VARCHAR(100), IN WeekDate INT)
  SELECT COUNT(*) AS PlanCount FROM DS_WeekPlan p WHERE p.MasterDepartment = MasterDepartment AND p.WeekDate = WeekDate AND p.IsDelete = 0;

-- 用户部门作为配合部门的审核通过的计划：第一个结果为全部，第二个为今天所在周的
DELIMITER //
CREATE OR REPLACE PROCEDURE Select_WeekPlanBySlaveDepartment(IN RealName VARCHAR(50), IN UserName VARCHAR(50))
BEGIN
  SELECT p.* FROM DS_WeekPlan p JOIN DS_UserInfoView u ON u.UserName = UserName
  WHERE FIND_IN_SET(u.DepartmentName, p.SlaveDepartment) AND p.PlanSendState = 2 AND p.IsDelete = 0 ORDER BY p.WeekPlanId;
  SELECT p.* FROM DS_WeekPlan p JOIN DS_UserInfoView u ON u.UserName = UserName
  WHERE FIND_IN_SET(u.DepartmentName, p.SlaveDepartment) AND p.PlanSendState = 2 AND p.IsDelete = 0
    AND p.WeekDate IN (SELECT c.Week_Id FROM DS_CurrentWeekDate c) ORDER BY p.WeekPlanId;
END //
DELIMITER ;

-- 用户发起的、审核通过而未完成的计划
CREATE OR REPLACE PROCEDURE Select_NoCompleteWeekByUserName(IN UserName VARCHAR(50))
  SELECT p.* FROM DS_WeekPlan p WHERE p.Sponsor = UserName AND p.PlanSendState = 2 AND p.IsComplete = 0 AND p.IsDelete = 0
  ORDER BY p.WeekPlanId;

-- 周小结：增加（列按 WeekSummary.field 的顺序）、编辑、两个附件路径、查询
CREATE OR REPLACE TABLE DS_WeekSummary (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  WeekDate INT NOT NULL DEFAULT 0,
  PreWeekSummary TEXT,
  WeekSummary TEXT,
  Sponsor VARCHAR(50) NOT NULL DEFAULT '',
  SponsorId INT NOT NULL DEFAULT 0,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  PreAttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  Department VARCHAR(100) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);
CREATE OR REPLACE PROCEDURE Insert_PreWeekSummary(IN WeekDate INT, IN PreWeekSummary TEXT, IN WeekSummary TEXT, IN Sponsor VARCHAR(50),
  IN SponsorId INT, IN AttachmentPath VARCHAR(500), IN Department VARCHAR(100))
  INSERT INTO DS_WeekSummary (WeekDate, PreWeekSummary, WeekSummary, Sponsor, SponsorId, AttachmentPath, Department)
  VALUES (WeekDate, PreWeekSummary, WeekSummary, IFNULL(Sponsor, ''), IFNULL(SponsorId, 0), IFNULL(AttachmentPath, ''),
    IFNULL(Department, ''));
CREATE OR REPLACE PROCEDURE Update_WeekSummaryById(IN PreWeekSummary TEXT, IN WeekSummary TEXT, IN Id INT)
  UPDATE DS_WeekSummary s SET s.PreWeekSummary = PreWeekSummary, s.WeekSummary = WeekSummary WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekSummaryAttachmentPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_WeekSummary s SET s.AttachmentPath = IFNULL(AttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_WeekSummaryPreAttachmentPathById(IN PreAttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_WeekSummary s SET s.PreAttachmentPath = IFNULL(PreAttachmentPath, '') WHERE s.Id = Id AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_WeekSummaryByWeekDateAndDepartment(IN WeekDate INT, IN Department VARCHAR(100))
  SELECT s.* FROM DS_WeekSummary s WHERE s.WeekDate = WeekDate AND s.Department = Department AND s.IsDelete = 0 ORDER BY s.Id;
CREATE OR REPLACE PROCEDURE Select_WeekSummaryById(IN Id INT) SELECT s.* FROM DS_WeekSummary s WHERE s.Id = Id AND s.IsDelete = 0;
