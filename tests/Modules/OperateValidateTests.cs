/*
 * Checks the operate validation dialog against a user stored in a fresh temp database file. The
 * test stores the user and signs them in through UserService, then registers that service in a
 * Unity container set on ContainerLocator, so the dialog's view model, built with no arguments,
 * can resolve it. Dispose resets the locator and deletes the file.
 */
using Mconsole.Modules.ViewModels.Wins.Presets;
using Mconsole.RBAC.DAL;
using Mconsole.RBAC.Interface;
using Mconsole.RBAC.Services;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The operate check takes only the signed-in user's password (users in a fresh database file).
    /// </summary>
    public class OperateValidateTests : IDisposable
    {
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"validate_{Guid.NewGuid():N}.db");

        public void Dispose()
        {
            // Swaps in a factory that returns null, so later tests do not resolve this test's
            // service.
            ContainerLocator.SetContainerExtension(() => null);
            File.Delete(_dbPath);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheRightOneCloses()
        {
            // A static path, set before the database is opened.
            RBACDataBase.DBPath = _dbPath;
            // A user the store holds (nothing in this version stores one).
            using (var db = RBACDataBase.Open())
                db.Insert(new Mconsole.RBAC.Models.User { Username = "op", Password = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("pw"))).ToLowerInvariant(), IsActive = true });
            UserService service = new UserService(new UserDAL(), new UserRoleDAL(), new RoleDAL());
            Assert.True(service.Login("op", "pw"));
            UnityContainerExtension container = new UnityContainerExtension();
            container.RegisterInstance(typeof(IUserService), service);
            // Must come before the view model is constructed.
            ContainerLocator.SetContainerExtension(() => container);

            OperateValidateViewModel vm = new OperateValidateViewModel();
            IDialogResult closed = null;
            vm.RequestClose += r => closed = r;
            vm.PassWord = "wrong";
            vm.OKClick(null);
            Assert.Null(closed);
            Assert.True(vm.VerifyVisible);
            // The shared OperateValidateState stays unvalidated after a wrong password.
            Assert.False(OperateValidateState.Current.ValidateOK);

            vm.PassWord = "pw";
            vm.OKClick(null);
            Assert.Equal(ButtonResult.OK, closed.Result);
            Assert.True(OperateValidateState.Current.ValidateOK);
        }
    }
}
