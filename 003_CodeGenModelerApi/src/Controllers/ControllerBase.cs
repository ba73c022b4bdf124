/*
 * Gives derived controllers three shared helpers that answer with 200 OK: running a command
 * through the element service, reporting that nothing changed, or reporting a cancellation.
 */
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using Microsoft.AspNetCore.Mvc;

namespace CodeGen.Modeler.Api.Controllers
{
    public class ControllerBase : Controller
    {
        protected IActionResult ExecuteCommand(ElementService elementService, CodeGen.Model.Command.ICommand command)
        {
            var result = CommandResultBuilder.Build(elementService.ExecuteCommand(command));
            return Ok(result);
        }

        protected IActionResult NoChangesCommandResult()
        {
            return Ok(CommandResultBuilder.Build(CodeGen.Model.Command.CommandResult.NoChanges()));
        }

        protected IActionResult CancelCommand()
        {
            // This result is built directly, not through CommandResultBuilder, and IsSuccess stays
            // true alongside IsCancelled.
            return Ok(new CommandResult() { IsSuccess = true, IsCancelled = true }); 
        }
    }
}
