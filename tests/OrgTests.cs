/*
 * Exercises the user, department, role and power managers and the Authentication checks against a
 * live database opened with Site.Open as "system". Each test creates its own records under names
 * from Site.Unique, then checks the counts returned by add, edit and delete and the rows returned
 * by the get-style queries; lookups by name assume those names are not already taken. The
 * AddDepartment and AddUser helpers insert a row and read it back by name to learn its generated
 * key, which later steps pass as a foreign key. Steps within a test depend on the rows left by
 * earlier steps, so their order matters.
 */
using System.Collections.Generic;
using System.Data;
using BLL;
using Xunit;

namespace Tests
{
    public class OrgTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own pair of
        /// managers.
        /// </summary>
        private readonly UserInfoManager users = new UserInfoManager();
        private readonly DepartmentInfoManager departments = new DepartmentInfoManager();

        /// <summary>
        /// Inserts a department as name, a zero second value and the parent id, and expects add to
        /// report one affected row. Parent 0 is how these tests make a top-level department.
        /// Rows[0] is taken from the lookup by name, so a duplicate name would yield whichever
        /// matching row comes back first.
        /// </summary>
        private int AddDepartment(string name, int parentId)
        {
            Assert.Equal(1, departments.add(new object[] { name, 0, parentId }));
            return (int)departments.get("DepartmentName", new object[] { name }).Rows[0]["DepartmentId"];
        }

        /// <summary>
        /// Positional user row: name, password "pw", role, department id, then fixed fields, with
        /// isManager at index 8 and the real name built from the login name at index 9. The key is
        /// read back through a lookup by name, just as in AddDepartment.
        /// </summary>
        private int AddUser(string name, string role, int departmentId, int isManager)
        {
            Assert.Equal(1, users.add(new object[] { name, "pw", role, departmentId, 0, "职员", "", "", isManager, "真名" + name, 30, "男", 0, 0, "it" }));
            return (int)users.get("UserName", new object[] { name }).Rows[0]["UserId"];
        }

        [Fact]
        public void UsersAreAddedFoundEditedAndDeleted()
        {
            Site.Open(userName: "system");
            int department = AddDepartment(Site.Unique("部门"), 0);
            string name = Site.Unique("zhang");
            int id = AddUser(name, "员工", department, 0);
            AddUser(Site.Unique("li"), "员工", department, 0);
            // isExist answers 1 for a known login name and 0 for an unknown one.
            Assert.Equal(1, users.isExist(name));
            Assert.Equal(0, users.isExist("nobody"));
            Assert.Equal(name, users.get("UserId", new object[] { id }).Rows[0]["UserName"]);
            // Both users added above share the department, so the lookup by DepartmentId returns
            // exactly two rows.
            Assert.Equal(2, users.get("DepartmentId", new object[] { department }).Rows.Count);
            Assert.Equal(1, users.validatePassWord(new object[] { name, "pw" }));

            // An edit keyed on UserId takes every field, with the new password "new" second and
            // the id last.
            Assert.Equal(1, users.edit("UserId", new object[] { name, "new", "员工", department, 0, "经理", "", "", 0, "张三", 31, "男", 0, 0, "it", id }));
            // An edit keyed on UserPassWord takes the same list without the password. The checks
            // below expect the real name from this call together with the password set by the
            // previous edit, so this form updates everything except the password.
            Assert.Equal(1, users.edit("UserPassWord", new object[] { name, "员工", department, 0, "经理", "", "", 0, "张三丰", 32, "男", 0, 0, "it", id }));
            DataRow row = users.get("UserName", new object[] { name }).Rows[0];
            Assert.Equal("张三丰", row["RealName"]);
            Assert.Equal("new", row["UserPassWord"]);
            // An edit for an id that matches no row (99999) reports 0 rows changed.
            Assert.Equal(0, users.edit("UserId", new object[] { name, "x", "员工", department, 0, "", "", "", 0, "", 0, "", 0, 0, "", 99999 }));

            Assert.Equal(1, users.del("UserId", new object[] { id }));
            Assert.Equal(0, users.isExist(name));
            // Null is accepted for the optional text fields at indexes 6, 7 and 14.
            Assert.Equal(1, users.add(new object[] { Site.Unique("sun"), "pw", "员工", department, 0, "职员", null, null, 0, "孙", 30, "男", 0, 0, null }));
            DataTable rest = users.get("DepartmentId", new object[] { department });
            // Gathers one key array per remaining user in the department (the "li" user and the
            // "sun" user), then adds one more user, so the batch covers every user in it.
            List<object[]> ids = new List<object[]>();
            foreach (DataRow r in rest.Rows) ids.Add(new object[] { r["UserId"] });
            ids.Add(new object[] { AddUser(Site.Unique("wang"), "员工", department, 0) });
            // delWithTransaction returns the number of rows deleted, which here equals the number
            // of key arrays; afterwards the department is empty.
            Assert.Equal(ids.Count, users.delWithTransaction("UserId", ids));
            Assert.Empty(users.get("DepartmentId", new object[] { department }).Rows);
        }

        [Fact]
        public void DimissionMovesAUserBetweenTheLists()
        {
            Site.Open(userName: "system");
            // Department 0 is enough here; the test only looks at the IsDimission lists.
            int id = AddUser(Site.Unique("zhao"), "员工", 0, 0);
            // Site.Column yields the column values as strings, which is why the id is compared
            // through ToString.
            Assert.Contains(id.ToString(), Site.Column(users.get("IsDimission", new object[] { 0 }), "UserId"));
            // Dimission moves the user from the IsDimission 0 list to the 1 list, and UnDimission
            // moves it back. An id that matches no user (-1) reports 0.
            Assert.Equal(1, users.Dimission(id));
            Assert.Contains(id.ToString(), Site.Column(users.get("IsDimission", new object[] { 1 }), "UserId"));
            Assert.DoesNotContain(id.ToString(), Site.Column(users.get("IsDimission", new object[] { 0 }), "UserId"));
            Assert.Equal(1, users.UnDimission(id));
            Assert.Contains(id.ToString(), Site.Column(users.get("IsDimission", new object[] { 0 }), "UserId"));
            Assert.Equal(0, users.Dimission(-1));
        }

        [Fact]
        public void ManagersAndTheirUsers()
        {
            Site.Open(userName: "system");
            int department = AddDepartment(Site.Unique("部门"), 0);
            string manager = Site.Unique("boss"), worker = Site.Unique("worker");
            AddUser(manager, "经理", department, 1);
            AddUser(worker, "员工", department, 0);
            Authentication auth = new Authentication();
            // IsManager follows the isManager flag (index 8) that AddUser stored: 1 for the
            // manager, 0 for the worker.
            Assert.Equal(1, auth.IsManager(manager));
            Assert.Equal(0, auth.IsManager(worker));
            // Given the worker's name, the IsDepartmentManager query returns the manager of the
            // worker's department.
            Assert.Equal(new[] { manager }, Site.Column(users.get("IsDepartmentManager", new object[] { worker }), "UserName"));
            // getUserInfoByDepartmentName takes a manager's name and returns everyone in that
            // manager's department, manager first. The NoManager variant drops the manager, and a
            // non-manager's name returns no rows.
            Assert.Equal(new[] { manager, worker }, Site.Column(users.getUserInfoByDepartmentName(new object[] { manager }), "UserName"));
            Assert.Equal(new[] { worker }, Site.Column(users.getUserInfoNoManagerByDepartmentName(new object[] { manager }), "UserName"));
            Assert.Empty(users.getUserInfoByDepartmentName(new object[] { worker }).Rows);
            // Both users of the department come back as sponsors. VerifyCircuitId 0 here is the
            // value when no approval chain is tied to the department; in PostsTests the same call
            // returns 1 once one is.
            DataTable sponsors = users.getSponsor(new object[] { department });
            Assert.Equal(2, sponsors.Rows.Count);
            Assert.Equal(0, sponsors.Rows[0]["VerifyCircuitId"]);
        }

        [Fact]
        public void DepartmentsFormATreeOfCenters()
        {
            Site.Open(userName: "system");
            string top = Site.Unique("公司"), center = Site.Unique("中心"), name = Site.Unique("部门");
            // Builds top → center → name, with other as a second child of top.
            int topId = AddDepartment(top, 0);
            int centerId = AddDepartment(center, topId);
            int id = AddDepartment(name, centerId);
            int other = AddDepartment(Site.Unique("部门"), topId);
            // Unlike the user manager, departments.isExist returns -1 when the name exists and 1
            // when it does not.
            Assert.Equal(-1, departments.isExist(name));
            Assert.Equal(1, departments.isExist("没有的部门"));
            // getDepartmentByCenter takes the center's name and returns its child departments.
            Assert.Equal(new[] { name }, Site.Column(departments.getDepartmentByCenter(new object[] { center }), "DepartmentName"));
            Assert.Equal(2, departments.get("DepartmentParentId", new object[] { topId }).Rows.Count);

            // An edit keyed on DepartmentParentId takes the new parent and the department id. It
            // moves other under center, which then has two children.
            Assert.Equal(1, departments.edit("DepartmentParentId", new object[] { centerId, other }));
            Assert.Equal(2, departments.getDepartmentByCenter(new object[] { center }).Rows.Count);
            // A full edit keyed on DepartmentId takes name, the zero value, parent and id, in that
            // order.
            Assert.Equal(1, departments.edit("DepartmentId", new object[] { name + "改", 0, centerId, id }));
            Assert.Equal(1, departments.get("DepartmentName", new object[] { name + "改" }).Rows.Count);
            DataTable tree = departments.get();
            // get() returns the tree with a Level column. The department named name sits two steps
            // below top, and its row holds Level 2; its index is found by matching the id string
            // in the DepartmentId column.
            Assert.Equal(2, tree.Rows[System.Array.IndexOf(Site.Column(tree, "DepartmentId"), id.ToString())]["Level"]);
            Assert.Equal(1, departments.del("DepartmentId", new object[] { id }));
            Assert.Empty(departments.get("DepartmentId", new object[] { id }).Rows);
            // The tree and non-tree listings hold the same number of departments.
            Assert.Equal(departments.get().Rows.Count, departments.getNoTree().Rows.Count);
        }

        [Fact]
        public void AllCentersAndAllDepartmentsAreListedAsTheCodeCutsThem()
        {
            Site.Open(userName: "system");
            int topId = AddDepartment(Site.Unique("公司"), 0);
            string a = Site.Unique("中心"), b = Site.Unique("中心");
            // a is a direct child of top and b a child of a.
            AddDepartment(b, AddDepartment(a, topId));
            // getAllCenter returns a comma-separated list of names. It includes a but not b, and
            // the names carry no quote characters.
            string centers = departments.getAllCenter();
            // A separator is added after both a and the list so that a counts only as a whole
            // entry, including when it is last in the list.
            Assert.Contains(a + ", ", centers + ", ");
            Assert.DoesNotContain(b, centers);
            Assert.DoesNotContain("'", centers);
            // getAllDepartment is the non-tree department names joined with ", " in the same
            // order.
            Assert.Equal(string.Join(", ", Site.Column(departments.getNoTree(), "DepartmentName")), departments.getAllDepartment());
        }

        [Fact]
        public void RolesAndPowersGiveAUserTheRightsOfItsRole()
        {
            Site.Open(userName: "system");
            RoleManager roles = new RoleManager();
            PowerManager powers = new PowerManager();
            string role = Site.Unique("角色"), module = Site.Unique("月计划"), user = Site.Unique("sun");
            Assert.Equal(1, roles.add(new object[] { role }));
            int roleId = (int)roles.get("RoleName", new object[] { role }).Rows[0]["RoleId"];
            // Renaming by RoleId takes the new name then the id; the local role variable is
            // updated to match.
            Assert.Equal(1, roles.edit("RoleId", new object[] { role + "2", roleId }));
            role += "2";
            Assert.Equal(role, roles.get("RoleId", new object[] { roleId }).Rows[0]["RoleName"]);
            // The user is given the role by name, which is how getPower later reaches the role's
            // powers.
            AddUser(user, role, 0, 0);

            // A power row is module name, role name, power name and parent module name.
            Assert.Equal(1, powers.add(new object[] { module, role, "查看", "计划" }));
            Assert.Equal(2, powers.addWithTransaction(new List<object[]> { new object[] { module, role, "编辑", "计划" }, new object[] { module, role, "审核", "计划" } }));
            Authentication auth = new Authentication();
            // getPower reaches the three powers through the user's role.
            Assert.Equal(3, auth.getPower(user, module).Rows.Count);
            // UnUse reports 3 rows changed and hides them from getPower, but
            // getPowerByRoleNameAndModuleName still lists all three, so the rows are switched off
            // rather than deleted; Use switches them back on.
            Assert.Equal(3, powers.editByRoleNameAndModuleNameUnUse(new object[] { role, module }));
            Assert.Empty(auth.getPower(user, module).Rows);
            Assert.Equal(3, powers.getPowerByRoleNameAndModuleName(new object[] { role, module }).Rows.Count);
            powers.editByRoleNameAndModuleNameUse(new object[] { role, module });
            Assert.Equal(3, auth.getPower(user, module).Rows.Count);
            Assert.Empty(auth.getPower(user, "其它模块").Rows);

            Assert.Equal(3, powers.getPowerDetail("ModuleName", new object[] { module }).Rows.Count);
            // getChildModuleByParentModule takes the parent module name given in the power rows.
            Assert.Equal(new[] { module }, Site.Column(powers.getChildModuleByParentModule("计划"), "ModuleName"));
            int powerId = (int)powers.getPowerByRoleNameAndModuleNameAndPowerName(new object[] { role, module, "查看" }).Rows[0]["PowerId"];
            Assert.Equal(1, powers.edit("PowerId", new object[] { module, role, "浏览", "计划", powerId }));
            Assert.Equal("浏览", powers.get("PowerId", new object[] { powerId }).Rows[0]["PowerName"]);
            Assert.Equal(1, powers.del("PowerId", new object[] { powerId }));
            // The two-column delete removes the two powers left after the single delete above.
            Assert.Equal(2, powers.del("RoleName", "ModuleName", new object[] { role, module }));
            Assert.Empty(powers.get("RoleName", new object[] { role }).Rows);
            Assert.Equal(1, roles.del("RoleId", new object[] { roleId }));
            Assert.Empty(roles.get("RoleName", new object[] { role }).Rows);
        }
    }
}
