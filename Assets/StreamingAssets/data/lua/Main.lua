-- Entry script (the game's own scripts are not part of this project). It defines each global
-- function and table that the C# code reads or calls by name; each function only logs its call.

local function logged(name)
  return function(...)
    local args = {}
    for i = 1, select('#', ...) do args[i] = tostring((select(i, ...))) end
    print(name .. '(' .. table.concat(args, ', ') .. ')')
  end
end

-- LuaClient.Init
Main = logged('Main')

-- Util.BeginLuaProfiler
BeginLuaProfiler = logged('BeginLuaProfiler')

-- CGameSession: InitNetwork fills NetConnectionInfo, read right after: the gate and status
-- servers and the account of stubs/GameServer (settings.json) on this machine.
InitNetwork = logged('InitNetwork')
NetConnectionInfo = { ip = '127.0.0.1', port = 29000, statusdIP = '127.0.0.1', statusdPort = 29002,
                      username = 'test', password = 'test' }

-- CGameSession.Tick: (nil, message bytes) for each received protocol
function DeserializeAndProcessCommand(self, data)
  print('DeserializeAndProcessCommand(' .. tostring(self) .. ', ' .. #data .. ' bytes)')
end

-- GameEntry.UpdatePlayerStatus, ServerManager
NetworkCmdEventMgr = {
  ServerKickOut = logged('NetworkCmdEventMgr.ServerKickOut'),
  ServerFunc = logged('NetworkCmdEventMgr.ServerFunc'),
  Reload = logged('NetworkCmdEventMgr.Reload'),
  AuthFailed = logged('NetworkCmdEventMgr.AuthFailed'),
  ReloadServerList = logged('NetworkCmdEventMgr.ReloadServerList'),
}

-- DataPoolMgr
API_ReloadDatapoolFinished = logged('API_ReloadDatapoolFinished')
DataPoolManager = {}
function DataPoolManager.GetData(dpType, tblAlias, id, key)
  logged('DataPoolManager.GetData')(dpType, tblAlias, id, key)
  return ''
end

-- Entity, C3DCharacter (through LuaCallBackHolder), LoadingReport
OnEntityCreateReady = logged('OnEntityCreateReady')
OnEntityDestroy = logged('OnEntityDestroy')
RoleManager = {
  AddTestModel = logged('RoleManager.AddTestModel'),
  MoveStopCallback = logged('RoleManager.MoveStopCallback'),
}

-- C3DSceneGrid fills these with the visible entities and roles
VisableTable = {}
VisableRoleTable = {}

-- UI behaviours: ModelSelect, UIAdjustMap, UIWorldMap, autoLeave
BornPanel = { OnSelectObj = logged('BornPanel.OnSelectObj') }
WorldMapPanel = {
  setFarPoint = logged('WorldMapPanel.setFarPoint'),
  UpdateTracker = logged('WorldMapPanel.UpdateTracker'),
}
TimeOutPanel = {
  Reset = logged('TimeOutPanel.Reset'),
  show = logged('TimeOutPanel.show'),
}
