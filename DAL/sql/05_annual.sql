-- 战略与年度计划：战略分类、战略计划、年度总计划、年度介绍与鱼骨图
--
-- 各种计划（年度总计划、季度、月、周、员工月/周计划、专项计划）共用一个流程，以下各文件同此：
--   PlanSendState  0 未提交（NoSubmit，草稿），1 已提交、待审核（NoVerify），2 审核通过（Verified），3 退回发起人（Retrun）
--   EvaluatePeople 评估人、VerifyPeople 审核人：用户名，取自部门的审批流程（DS_VerifyCircuit）
--   IsEvaluate     0 评估人尚未评估（NoEvaluate），1 已评估（Evaluated）；评估时评估人写下 IsComplete 与 CheckNote
--   IsComplete     0 未完成（NoComplete），1 已完成
--   IsContinue     1 为从上一周期延续下来的计划（续计划）
--   审核人的列表只列已提交或已通过的计划（PlanSendState 1、2），草稿与退回的计划只在发起人（Sponsor）那里
--   PreX 为上一周期（在本周期开始之前结束的最近一个周期），ForPopUp 为登录用户在今天所在周期的计划

CREATE OR REPLACE TABLE DS_StrategicCategory (
  StrategicCategoryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StrategicCategoryName VARCHAR(200) NOT NULL,
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_StrategicPlan (
  StrategicPlanId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  StrategicPlanDate INT NOT NULL DEFAULT 0,
  StrategicPlanSortId INT NOT NULL DEFAULT 0,
  StrategicPlanYear VARCHAR(10) NOT NULL DEFAULT '',
  CreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  StartTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompleteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  WorkItem TEXT,
  MasterDepartment VARCHAR(100) NOT NULL DEFAULT '',
  MasterPeople VARCHAR(100) NOT NULL DEFAULT '',
  IsDelete INT NOT NULL DEFAULT 0
);

-- 年度总计划：季度计划以 TotalPlanId 归入其中
CREATE OR REPLACE TABLE DS_TotalPlan (
  TotalPlanId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TotalPlanSortId INT NOT NULL DEFAULT 0,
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
  Remart TEXT,
  TotalYear VARCHAR(10) NOT NULL DEFAULT '',
  CheckNote TEXT,
  VerifyPeople VARCHAR(50) NOT NULL DEFAULT '',
  VerifyCircuitId INT NOT NULL DEFAULT 0,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  IsComplete INT NOT NULL DEFAULT 0,
  NoCompleteCount INT NOT NULL DEFAULT 0,
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_YearIntroduction (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DepartmentId INT NOT NULL DEFAULT 0,
  BusinessYear VARCHAR(10) NOT NULL DEFAULT '',
  Introduction TEXT,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  IsSummited INT NOT NULL DEFAULT 0,
  IsDelete INT NOT NULL DEFAULT 0
);

CREATE OR REPLACE TABLE DS_FishBoneDiagram (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DepartmentId INT NOT NULL DEFAULT 0,
  BusinessYear VARCHAR(10) NOT NULL DEFAULT '',
  Type VARCHAR(50) NOT NULL DEFAULT '',
  Evaluate TEXT,
  AttachmentPath VARCHAR(500) NOT NULL DEFAULT '',
  IsSummited INT NOT NULL DEFAULT 0,
  IsDelete INT NOT NULL DEFAULT 0
);

-- 战略分类
CREATE OR REPLACE PROCEDURE Insert_StrategicCategory(IN StrategicCategoryName VARCHAR(200))
  INSERT INTO DS_StrategicCategory (StrategicCategoryName) VALUES (StrategicCategoryName);
CREATE OR REPLACE PROCEDURE Update_StrategicCategoryByStrategicCategoryId(IN StrategicCategoryName VARCHAR(200), IN StrategicCategoryId INT)
  UPDATE DS_StrategicCategory c SET c.StrategicCategoryName = StrategicCategoryName
  WHERE c.StrategicCategoryId = StrategicCategoryId AND c.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_StrategicCategoryByStrategicCategoryId(IN StrategicCategoryId INT)
  UPDATE DS_StrategicCategory c SET c.IsDelete = 1 WHERE c.StrategicCategoryId = StrategicCategoryId AND c.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_StrategicCategory()
  SELECT c.* FROM DS_StrategicCategory c WHERE c.IsDelete = 0 ORDER BY c.StrategicCategoryId;

-- 战略计划：列按 StrategicPlanMgr.field 的顺序
CREATE OR REPLACE PROCEDURE Insert_StrategicPlan(IN StrategicPlanDate INT, IN StrategicPlanSortId INT, IN StrategicPlanYear VARCHAR(10),
  IN CreateDate DATETIME, IN StartTime DATETIME, IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100),
  IN MasterPeople VARCHAR(100))
  INSERT INTO DS_StrategicPlan (StrategicPlanDate, StrategicPlanSortId, StrategicPlanYear, CreateDate, StartTime, CompleteTime,
    WorkItem, MasterDepartment, MasterPeople)
  VALUES (IFNULL(StrategicPlanDate, 0), IFNULL(StrategicPlanSortId, 0), IFNULL(StrategicPlanYear, ''), IFNULL(CreateDate, NOW()),
    IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem, IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''));
CREATE OR REPLACE PROCEDURE Update_StrategicPlanByStrategicPlanId(IN StrategicPlanDate INT, IN StrategicPlanSortId INT,
  IN StrategicPlanYear VARCHAR(10), IN CreateDate DATETIME, IN StartTime DATETIME, IN CompleteTime DATETIME, IN WorkItem TEXT,
  IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN StrategicPlanId INT)
  UPDATE DS_StrategicPlan s SET s.StrategicPlanDate = IFNULL(StrategicPlanDate, 0), s.StrategicPlanSortId = IFNULL(StrategicPlanSortId, 0),
    s.StrategicPlanYear = IFNULL(StrategicPlanYear, ''), s.CreateDate = IFNULL(CreateDate, s.CreateDate),
    s.StartTime = IFNULL(StartTime, s.StartTime), s.CompleteTime = IFNULL(CompleteTime, s.CompleteTime), s.WorkItem = WorkItem,
    s.MasterDepartment = IFNULL(MasterDepartment, ''), s.MasterPeople = IFNULL(MasterPeople, '')
  WHERE s.StrategicPlanId = StrategicPlanId AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_StrategicPlan(IN StrategicPlanId INT)
  UPDATE DS_StrategicPlan s SET s.IsDelete = 1 WHERE s.StrategicPlanId = StrategicPlanId AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_StrategicPlanByStrategicPlanId(IN StrategicPlanId INT)
  UPDATE DS_StrategicPlan s SET s.IsDelete = 1 WHERE s.StrategicPlanId = StrategicPlanId AND s.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_StrategicPlanByStrategicPlanDate(IN StrategicPlanDate INT)
  SELECT s.* FROM DS_StrategicPlan s WHERE s.StrategicPlanDate = StrategicPlanDate AND s.IsDelete = 0
  ORDER BY s.StrategicPlanSortId, s.StrategicPlanId;
CREATE OR REPLACE PROCEDURE Select_StrategicPlanByStrategicPlanId(IN StrategicPlanId INT)
  SELECT s.* FROM DS_StrategicPlan s WHERE s.StrategicPlanId = StrategicPlanId AND s.IsDelete = 0;

-- 年度总计划：增加（列按 TotalPlanMgr.field 的顺序）；管理员增加的计划直接为审核通过
CREATE OR REPLACE PROCEDURE Insert_TotalPlan(IN TotalPlanSortId INT, IN CreateDate DATETIME, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN Remart TEXT,
  IN TotalYear VARCHAR(10), IN CheckNote TEXT, IN VerifyPeople VARCHAR(50), IN VerifyCircuitId INT, IN AttachmentPath VARCHAR(500))
  INSERT INTO DS_TotalPlan (TotalPlanSortId, CreateDate, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople,
    SlaveDepartment, SlaveDepartmentDuty, EvaluatePeople, PlanSendState, Remart, TotalYear, CheckNote, VerifyPeople, VerifyCircuitId,
    AttachmentPath)
  VALUES (IFNULL(TotalPlanSortId, 0), IFNULL(CreateDate, NOW()), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    IFNULL(EvaluatePeople, ''), IFNULL(PlanSendState, 0), Remart, IFNULL(TotalYear, ''), CheckNote, IFNULL(VerifyPeople, ''),
    IFNULL(VerifyCircuitId, 0), IFNULL(AttachmentPath, ''));
CREATE OR REPLACE PROCEDURE Insert_TotalPlanForAdmin(IN TotalPlanSortId INT, IN CreateDate DATETIME, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN Remart TEXT,
  IN TotalYear VARCHAR(10), IN CheckNote TEXT, IN VerifyPeople VARCHAR(50), IN VerifyCircuitId INT, IN AttachmentPath VARCHAR(500))
  INSERT INTO DS_TotalPlan (TotalPlanSortId, CreateDate, StartTime, CompleteTime, WorkItem, MasterDepartment, MasterPeople,
    SlaveDepartment, SlaveDepartmentDuty, EvaluatePeople, PlanSendState, Remart, TotalYear, CheckNote, VerifyPeople, VerifyCircuitId,
    AttachmentPath)
  VALUES (IFNULL(TotalPlanSortId, 0), IFNULL(CreateDate, NOW()), IFNULL(StartTime, NOW()), IFNULL(CompleteTime, NOW()), WorkItem,
    IFNULL(MasterDepartment, ''), IFNULL(MasterPeople, ''), IFNULL(SlaveDepartment, ''), SlaveDepartmentDuty,
    IFNULL(EvaluatePeople, ''), 2, Remart, IFNULL(TotalYear, ''), CheckNote, IFNULL(VerifyPeople, ''),
    IFNULL(VerifyCircuitId, 0), IFNULL(AttachmentPath, ''));

-- 年度总计划：编辑全部、编辑内容、编辑审核意见、附件路径、删除
CREATE OR REPLACE PROCEDURE Update_TotalPlanByTotalPlanId(IN TotalPlanSortId INT, IN CreateDate DATETIME, IN StartTime DATETIME,
  IN CompleteTime DATETIME, IN WorkItem TEXT, IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100),
  IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT, IN EvaluatePeople VARCHAR(50), IN PlanSendState INT, IN Remart TEXT,
  IN TotalYear VARCHAR(10), IN CheckNote TEXT, IN VerifyPeople VARCHAR(50), IN VerifyCircuitId INT, IN AttachmentPath VARCHAR(500),
  IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.TotalPlanSortId = IFNULL(TotalPlanSortId, 0), t.CreateDate = IFNULL(CreateDate, t.CreateDate),
    t.StartTime = IFNULL(StartTime, t.StartTime), t.CompleteTime = IFNULL(CompleteTime, t.CompleteTime), t.WorkItem = WorkItem,
    t.MasterDepartment = IFNULL(MasterDepartment, ''), t.MasterPeople = IFNULL(MasterPeople, ''),
    t.SlaveDepartment = IFNULL(SlaveDepartment, ''), t.SlaveDepartmentDuty = SlaveDepartmentDuty,
    t.EvaluatePeople = IFNULL(EvaluatePeople, ''), t.PlanSendState = IFNULL(PlanSendState, 0), t.Remart = Remart,
    t.TotalYear = IFNULL(TotalYear, ''), t.CheckNote = CheckNote, t.VerifyPeople = IFNULL(VerifyPeople, ''),
    t.VerifyCircuitId = IFNULL(VerifyCircuitId, 0), t.AttachmentPath = IFNULL(AttachmentPath, '')
  WHERE t.TotalPlanId = TotalPlanId AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_TotalPlanContentByTotalPlanId(IN StartTime DATETIME, IN CompleteTime DATETIME, IN WorkItem TEXT,
  IN MasterDepartment VARCHAR(100), IN MasterPeople VARCHAR(100), IN SlaveDepartment VARCHAR(500), IN SlaveDepartmentDuty TEXT,
  IN Remart TEXT, IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.StartTime = IFNULL(StartTime, t.StartTime), t.CompleteTime = IFNULL(CompleteTime, t.CompleteTime),
    t.WorkItem = WorkItem, t.MasterDepartment = IFNULL(MasterDepartment, ''), t.MasterPeople = IFNULL(MasterPeople, ''),
    t.SlaveDepartment = IFNULL(SlaveDepartment, ''), t.SlaveDepartmentDuty = SlaveDepartmentDuty, t.Remart = Remart
  WHERE t.TotalPlanId = TotalPlanId AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_TotalPlanContentByCheckNote(IN CheckNote TEXT, IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.CheckNote = CheckNote WHERE t.TotalPlanId = TotalPlanId AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_TotalPlanAttachmentPathByTotalPlanId(IN AttachmentPath VARCHAR(500), IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.AttachmentPath = IFNULL(AttachmentPath, '') WHERE t.TotalPlanId = TotalPlanId AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_TotalPlanByTotalPlanId(IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.IsDelete = 1 WHERE t.TotalPlanId = TotalPlanId AND t.IsDelete = 0;

-- 年度总计划的流程：提交（草稿或退回的计划），撤销提交（回到草稿），通过
CREATE OR REPLACE PROCEDURE Update_TotalPlanPlanSendState(IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.PlanSendState = 1 WHERE t.TotalPlanId = TotalPlanId AND t.PlanSendState IN (0, 3) AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_TotalPlanPlanSendStateRollBack(IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.PlanSendState = 0 WHERE t.TotalPlanId = TotalPlanId AND t.PlanSendState = 1 AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_TotalPlanPass(IN TotalPlanId INT)
  UPDATE DS_TotalPlan t SET t.PlanSendState = 2 WHERE t.TotalPlanId = TotalPlanId AND t.PlanSendState = 1 AND t.IsDelete = 0;

-- 年度总计划的排序号，按其下的季度计划
CREATE OR REPLACE PROCEDURE Update_TotalPlanSortIdByQuarterPlanId(IN TotalPlanSortId INT, IN QuarterPlanId INT)
  UPDATE DS_TotalPlan t SET t.TotalPlanSortId = TotalPlanSortId
  WHERE t.TotalPlanId = (SELECT q.TotalPlanId FROM DS_QuarterPlan q WHERE q.QuarterPlanId = QuarterPlanId) AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_TotalPlanPlanSendStateByQuarterPlanId(IN QuarterPlanId INT)
  SELECT t.TotalPlanId, t.PlanSendState FROM DS_TotalPlan t JOIN DS_QuarterPlan q ON q.TotalPlanId = t.TotalPlanId
  WHERE q.QuarterPlanId = QuarterPlanId AND t.IsDelete = 0;

-- 年度总计划查询：某年审核通过的（总经理批准的）；某年某部门的全部、草稿（未提交或退回）、已提交（待审核或已通过）
CREATE OR REPLACE PROCEDURE Select_TotalPlanByTotalYear(IN TotalYear VARCHAR(10))
  SELECT t.* FROM DS_TotalPlan t WHERE t.TotalYear = TotalYear AND t.PlanSendState = 2 AND t.IsDelete = 0
  ORDER BY t.TotalPlanSortId, t.TotalPlanId;
CREATE OR REPLACE PROCEDURE Select_TotalPlanByTotalYearAndDepartment(IN TotalYear VARCHAR(10), IN MasterDepartment VARCHAR(100))
  SELECT t.* FROM DS_TotalPlan t WHERE t.TotalYear = TotalYear AND t.MasterDepartment = MasterDepartment AND t.IsDelete = 0
  ORDER BY t.TotalPlanSortId, t.TotalPlanId;
CREATE OR REPLACE PROCEDURE Select_TotalPlanDraftByTotalYearAndDepartment(IN TotalYear VARCHAR(10), IN MasterDepartment VARCHAR(100))
  SELECT t.* FROM DS_TotalPlan t WHERE t.TotalYear = TotalYear AND t.MasterDepartment = MasterDepartment
    AND t.PlanSendState IN (0, 3) AND t.IsDelete = 0 ORDER BY t.TotalPlanSortId, t.TotalPlanId;
CREATE OR REPLACE PROCEDURE Select_TotalPlanSendByTotalYearAndDepartment(IN TotalYear VARCHAR(10), IN MasterDepartment VARCHAR(100))
  SELECT t.* FROM DS_TotalPlan t WHERE t.TotalYear = TotalYear AND t.MasterDepartment = MasterDepartment
    AND t.PlanSendState IN (1, 2) AND t.IsDelete = 0 ORDER BY t.TotalPlanSortId, t.TotalPlanId;
CREATE OR REPLACE PROCEDURE Select_TotalPlanByTotalPlanId(IN TotalPlanId INT)
  SELECT t.* FROM DS_TotalPlan t WHERE t.TotalPlanId = TotalPlanId AND t.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Select_TotalPlanByWorkItem(IN WorkItem VARCHAR(500))
  SELECT t.* FROM DS_TotalPlan t WHERE t.WorkItem LIKE CONCAT('%', WorkItem, '%') AND t.IsDelete = 0 ORDER BY t.TotalPlanId;

-- 审核人待审核的与已处理的（通过或退回）年度总计划
CREATE OR REPLACE PROCEDURE Select_TotalPlanPending(IN VerifyPeople VARCHAR(50))
  SELECT t.* FROM DS_TotalPlan t WHERE t.VerifyPeople = VerifyPeople AND t.PlanSendState = 1 AND t.IsDelete = 0
  ORDER BY t.TotalPlanSortId, t.TotalPlanId;
CREATE OR REPLACE PROCEDURE Select_TotalPlanProcessed(IN VerifyPeople VARCHAR(50))
  SELECT t.* FROM DS_TotalPlan t WHERE t.VerifyPeople = VerifyPeople AND t.PlanSendState IN (2, 3) AND t.IsDelete = 0
  ORDER BY t.TotalPlanSortId, t.TotalPlanId;

-- 年度介绍
CREATE OR REPLACE PROCEDURE Insert_YearIntroduction(IN DepartmentId INT, IN BusinessYear VARCHAR(10), IN Introduction TEXT,
  IN IsSummited INT)
  INSERT INTO DS_YearIntroduction (DepartmentId, BusinessYear, Introduction, IsSummited)
  VALUES (DepartmentId, BusinessYear, Introduction, IFNULL(IsSummited, 0));
CREATE OR REPLACE PROCEDURE SELECT_YearIntroductionByDepartmentAndYear(IN DepartmentId INT, IN BusinessYear VARCHAR(10))
  SELECT y.* FROM DS_YearIntroduction y WHERE y.DepartmentId = DepartmentId AND y.BusinessYear = BusinessYear AND y.IsDelete = 0
  ORDER BY y.Id;
CREATE OR REPLACE PROCEDURE SELECT_YearIntroductionById(IN Id INT)
  SELECT y.* FROM DS_YearIntroduction y WHERE y.Id = Id AND y.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_YearIntroductionAttachmentPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_YearIntroduction y SET y.AttachmentPath = IFNULL(AttachmentPath, '') WHERE y.Id = Id AND y.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_YearIntroductionSubmitById(IN Id INT)
  UPDATE DS_YearIntroduction y SET y.IsSummited = 1 WHERE y.Id = Id AND y.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_YearIntroductionById(IN Id INT)
  UPDATE DS_YearIntroduction y SET y.IsDelete = 1 WHERE y.Id = Id AND y.IsDelete = 0;

-- 鱼骨图：增加的值为 DepartmentId,BusinessYear,Type,Evaluate,IsSummited
CREATE OR REPLACE PROCEDURE Insert_FishBoneDiagram(IN DepartmentId INT, IN BusinessYear VARCHAR(10), IN Type VARCHAR(50),
  IN Evaluate TEXT, IN IsSummited INT)
  INSERT INTO DS_FishBoneDiagram (DepartmentId, BusinessYear, Type, Evaluate, IsSummited)
  VALUES (DepartmentId, BusinessYear, IFNULL(Type, ''), Evaluate, IFNULL(IsSummited, 0));
CREATE OR REPLACE PROCEDURE SELECT_FishBoneDiagramByDepartmentAndYear(IN DepartmentId INT, IN BusinessYear VARCHAR(10))
  SELECT f.* FROM DS_FishBoneDiagram f WHERE f.DepartmentId = DepartmentId AND f.BusinessYear = BusinessYear AND f.IsDelete = 0
  ORDER BY f.Id;
CREATE OR REPLACE PROCEDURE SELECT_FishBoneDiagramById(IN Id INT)
  SELECT f.* FROM DS_FishBoneDiagram f WHERE f.Id = Id AND f.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_FishBoneDiagramAttachmentPathById(IN AttachmentPath VARCHAR(500), IN Id INT)
  UPDATE DS_FishBoneDiagram f SET f.AttachmentPath = IFNULL(AttachmentPath, '') WHERE f.Id = Id AND f.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Update_FishBoneDiagramSubmitById(IN Id INT)
  UPDATE DS_FishBoneDiagram f SET f.IsSummited = 1 WHERE f.Id = Id AND f.IsDelete = 0;
CREATE OR REPLACE PROCEDURE Del_FishBoneDiagramById(IN Id INT)
  UPDATE DS_FishBoneDiagram f SET f.IsDelete = 1 WHERE f.Id = Id AND f.IsDelete = 0;
