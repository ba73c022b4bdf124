/*
 * Undoes or redoes model edits over HTTP by delegating to CommandHandler and mapping its outcome
 * through CommandResultBuilder into a 200 OK response.
 */
using CodeGen.Modeler.Api.Model;
using CodeGen.Modeler.Services;
using Microsoft.AspNetCore.Mvc;
using System;

namespace CodeGen.Modeler.Api.Controllers
{
    [Route("api/[controller]")]
    public class HistoryController : Controller
    {
        private readonly CommandHandler _commandHandler;
        public HistoryController(CommandHandler commandHandler)
        {
            this._commandHandler = commandHandler ?? throw new ArgumentNullException(nameof(commandHandler));
        }

        [HttpPost("undo")]
        public IActionResult Undo()
        {
            // CommandHandler decides what happens when there is nothing to undo or redo, and the
            // controller returns its mapped result either way.
            var result = CommandResultBuilder.Build(_commandHandler.Undo());
            return Ok(result);
        }

        [HttpPost("redo")]
        public IActionResult Redo()
        {
            var result = CommandResultBuilder.Build(_commandHandler.Redo());
            return Ok(result);
        }
    }
}
